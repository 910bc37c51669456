namespace Calretec.ExpertEstimation.Server.Install
{
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  internal class PreviousVersionLibraries
  {

    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal PreviousVersionLibraries()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if ((resourceMan == null))
        {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calretec.ExpertEstimation.Server.Install.PreviousVersionLibraries", typeof(PreviousVersionLibraries).Assembly);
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

    internal static byte[] Calretec_ExpertEstimation_Domain_1_1_8338_0
    {
      get
      {
        object obj = ResourceManager.GetObject("Calretec_ExpertEstimation_Domain_1_1_8338_0", resourceCulture);
        return ((byte[])(obj));
      }
    }

    internal static byte[] Calretec_ExpertEstimation_Domain_1_1_8372_0
    {
      get
      {
        object obj = ResourceManager.GetObject("Calretec_ExpertEstimation_Domain_1_1_8372_0", resourceCulture);
        return ((byte[])(obj));
      }
    }
  }
}
