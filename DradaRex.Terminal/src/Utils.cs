/*
 * Shared helpers for the terminal. They find WPF ancestors, add enumerable extensions and read or
 * write XML values such as colors and booleans. They also encrypt and decrypt strings with AES,
 * using one key derived from the machine name and cached for all later calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;
using System.Security.Cryptography;

namespace DradaRex.Terminal
{
  static class Utils
  {
    private static AesManaged _aes = null;

    /// <summary>
    /// Walks up the visual tree and returns the nearest ancestor of type T, or null at the root;
    /// the child itself is never returned.
    /// </summary>
    public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
    {
      DependencyObject parent = VisualTreeHelper.GetParent(child);
      //check if the parent matches the type we're looking for
      if (parent == null)
        return null;
      T parentControl = parent as T;
      if (parentControl != null)
        return parentControl;
      return FindVisualParent<T>(parent);
    }

    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
      foreach (T element in source)
      {
        action(element);
      }
    }

    public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
      foreach (var i in items)
        collection.Add(i);
    }

    public static XElement ElementEx(this XContainer container, XName name)
    {
      // Turns a missing child element into an XmlException rather than a null result.
      XElement element = container.Element(name);
      if (element == null)
        throw new XmlException();
      return element;
    }

    public static void SerializeColor(XmlWriter writer, Color color, string name)
    {
      writer.WriteStartElement(name);
      writer.WriteAttributeString("A", color.A.ToString());
      writer.WriteAttributeString("R", color.R.ToString());
      writer.WriteAttributeString("G", color.G.ToString());
      writer.WriteAttributeString("B", color.B.ToString());
      writer.WriteEndElement();
    }

    public static Color DeserializeColor(XmlReader reader, string name, Color defaultValue)
    {
      // The reader must already be on the element. If the name differs, the reader is not moved
      // and the default is returned.
      if (reader.Name == name)
      {
        // TryParse leaves zero on failure, so with A="255" and R missing the color is A 255, R 0.
        byte a; byte.TryParse(reader.GetAttribute("A"), out a);
        byte r; byte.TryParse(reader.GetAttribute("R"), out r);
        byte g; byte.TryParse(reader.GetAttribute("G"), out g);
        byte b; byte.TryParse(reader.GetAttribute("B"), out b);

        // Moves past the matched element so the caller can read the next value.
        reader.Read();
        return Color.FromArgb(a, r, g, b);
      }

      return defaultValue;
    }

    public static bool DeserializeBoolean(XmlReader reader, string name, bool defaultValue)
    {
      if (reader.Name == name)
      {
        // Reads and moves past the element. Text other than true or false, in any case, makes
        // Convert throw.
        return Convert.ToBoolean(reader.ReadElementContentAsString());
      }

      return defaultValue;
    }

    private static void CreateAesManaged()
    {
      if (_aes == null)
      {
        string[] parts = new string[] { "00000000", "0000", "0000", "0000", "000000000000" };
        byte[] passBytes = System.Text.Encoding.UTF8.GetBytes("{" + string.Join("-", parts) + "}");
        // PBKDF2 with the machine name as password, so text encrypted here decrypts only on a
        // machine with the same name.
        Rfc2898DeriveBytes rfc = new Rfc2898DeriveBytes(Environment.MachineName, passBytes);

        _aes = new AesManaged();
        _aes.BlockSize = 128;
        _aes.KeySize = 256;
        // Successive GetBytes calls continue the same derived stream: the first 32 bytes become
        // the key and the next 16 the IV.
        _aes.Key = rfc.GetBytes(_aes.KeySize / 8);
        _aes.IV = rfc.GetBytes(_aes.BlockSize / 8);
      }
    }

    public static string EncryptToBase64(string value)
    {
      try
      {
        CreateAesManaged();
        ICryptoTransform encrypt = _aes.CreateEncryptor();
        using (MemoryStream output = new MemoryStream())
        {
          using (CryptoStream cryptStream = new CryptoStream(output, encrypt, CryptoStreamMode.Write))
          {
            byte[] inBuf = System.Text.Encoding.UTF8.GetBytes(value);
            cryptStream.Write(inBuf, 0, inBuf.Length);
            cryptStream.Flush();
            // Closing writes the final padded block. The bytes are read only after that, and
            // MemoryStream.ToArray still works once it is closed.
            cryptStream.Close();
            return Convert.ToBase64String(output.ToArray());
          }
        }
      }
      catch
      {
        // Any failure gives null instead of an exception.
        return null;
      }
    }

    public static string DecryptFromBase64(string value)
    {
      try
      {
        CreateAesManaged();
        ICryptoTransform decrypt = _aes.CreateDecryptor();
        using (MemoryStream output = new MemoryStream())
        {
          using (CryptoStream cryptStream = new CryptoStream(output, decrypt, CryptoStreamMode.Write))
          {
            // Input that is not valid Base64 or not made by EncryptToBase64 throws here or at
            // Close, and the method returns null.
            byte[] inBuf = Convert.FromBase64String(value);
            cryptStream.Write(inBuf, 0, inBuf.Length);
            cryptStream.Flush();
            cryptStream.Close();
            return System.Text.Encoding.UTF8.GetString(output.ToArray());
          }
        }
      }
      catch
      {
        return null;
      }
    }
  }
}
