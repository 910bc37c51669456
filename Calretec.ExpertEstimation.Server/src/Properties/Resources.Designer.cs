namespace Calretec.ExpertEstimation.Server.Properties
{
  /// <summary>
  /// Strongly typed access to the server's text resources (Properties/Resources.resx).
  /// </summary>
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  internal class Resources
  {
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal Resources()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if (object.ReferenceEquals(resourceMan, null))
        {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calretec.ExpertEstimation.Server.Properties.Resources", typeof(Resources).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
      get
      {
        return resourceCulture;
      }
      set
      {
        resourceCulture = value;
      }
    }

    internal static string CannotModifyProjectPasswordWhileOtherClientsConnectedFormattedErrorMessage
    {
      get
      {
        return ResourceManager.GetString("CannotModifyProjectPasswordWhileOtherClientsConnectedFormattedErrorMessage", resourceCulture);
      }
    }

    internal static string OfflineMessageSubject
    {
      get
      {
        return ResourceManager.GetString("OfflineMessageSubject", resourceCulture);
      }
    }

    internal static string OfflineMessageBody
    {
      get
      {
        return ResourceManager.GetString("OfflineMessageBody", resourceCulture);
      }
    }
  }
}
