/*
 * Encrypts and decrypts strings with Windows DPAPI under the current user's scope, keeping the
 * ciphertext as Base64. Also adds a Contains overload that takes a StringComparison.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Calretec.ProductSelector.Core.Extensions;

public static class StringExtensions
{
  // The DPAPI entropy is a setting of the host program (appSettings "DpapiEntropy"), not code.
  private static readonly string Salt = System.Configuration.ConfigurationManager.AppSettings["DpapiEntropy"] ?? string.Empty;

  public static string Encrypt(
    this string toEncrypt
  )
  {
    byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(toEncrypt), Encoding.UTF8.GetBytes(Salt), DataProtectionScope.CurrentUser);

    return Convert.ToBase64String(data, 0, data.Length);
  }

  public static string Decrypt(
    this string cipherString,
    string defaultReturn = ""
  )
  {
    // Blank input returns defaultReturn. Malformed Base64 still throws, as does ciphertext
    // protected under another user or another entropy.
    if (string.IsNullOrWhiteSpace(cipherString))
      return defaultReturn;

    byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(cipherString), Encoding.UTF8.GetBytes(Salt), DataProtectionScope.CurrentUser);

    return Encoding.UTF8.GetString(data);
  }

  public static bool Contains(
    this string source,
    string value,
    StringComparison stringComparison
  )
  {
    // A null source makes the lifted comparison null, which compares as false.
    return source?.IndexOf(value, stringComparison) >= 0;
  }
}
