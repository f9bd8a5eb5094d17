/*
 * Computes a file's SHA-512 hash as uppercase hexadecimal, with one shared hash object behind a
 * lock so concurrent calls run one at a time. Failures never throw: each is logged through the
 * default logger's TryLog, and the exception text is returned instead of the hash, so callers must
 * tell the two apart by content. The standard dispose pattern releases the hash object.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace Torlalor.UpdateManager.Utilities
{
  public class SHA2Generator : ISHA2Generator, IDisposable
  {
    private static ISHA2Generator defaultInstance;
    /// <summary>
    /// A SHA-512 provider despite the class name; it is reused for every call, and since one
    /// HashAlgorithm instance cannot hash concurrently, GenerateSHA2Hash locks on it.
    /// </summary>
    private System.Security.Cryptography.SHA512 cryptoOut;
    private bool disposedValue;

    public static ISHA2Generator DefaultInstance
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        // Created on first read; the internal setter can substitute another implementation.
        if (SHA2Generator.defaultInstance == null)
          SHA2Generator.defaultInstance = (ISHA2Generator) new SHA2Generator();
        return SHA2Generator.defaultInstance;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] internal set => SHA2Generator.defaultInstance = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SHA2Generator() => this.cryptoOut = (System.Security.Cryptography.SHA512) new System.Security.Cryptography.SHA512CryptoServiceProvider();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GenerateSHA2Hash(string fileName)
    {
      FileStream fileStream = (FileStream) null;
      // Serializes callers of this instance only; separate instances hash independently.
      lock (this.cryptoOut)
      {
        string str1;
        try
        {
          fileStream = File.OpenRead(fileName);
          byte[] hash = this.cryptoOut.ComputeHash((Stream) fileStream);
          StringBuilder stringBuilder = new StringBuilder();
          // Each of SHA-512's 64 bytes becomes two uppercase hex digits, giving a 128-character
          // string; for example, byte 0xFF becomes FF.
          for (int index = 0; index < hash.Length; ++index)
            stringBuilder.Append(hash[index].ToString("X2", (IFormatProvider) CultureInfo.InvariantCulture));
          str1 = stringBuilder.ToString();
        }
        catch (ArgumentOutOfRangeException ex)
        {
          // All handlers behave alike, and the closing Exception catch covers any unlisted type,
          // so nothing propagates to the caller.
          Logger.DefaultInstance.TryLog((object) this, (Exception) ex);
          str1 = ex.ToString();
        }
        catch (ArgumentNullException ex)
        {
          Logger.DefaultInstance.TryLog((object) this, (Exception) ex);
          str1 = ex.ToString();
        }
        catch (ArgumentException ex)
        {
          Logger.DefaultInstance.TryLog((object) this, (Exception) ex);
          str1 = ex.ToString();
        }
        catch (PathTooLongException ex)
        {
          Logger.DefaultInstance.TryLog((object) this, (Exception) ex);
          str1 = ex.ToString();
        }
        catch (DirectoryNotFoundException ex)
        {
          Logger.DefaultInstance.TryLog((object) this, (Exception) ex);
          str1 = ex.ToString();
        }
        catch (UnauthorizedAccessException ex)
        {
          Logger.DefaultInstance.TryLog((object) this, (Exception) ex);
          str1 = ex.ToString();
        }
        catch (FileNotFoundException ex)
        {
          Logger.DefaultInstance.TryLog((object) this, (Exception) ex);
          str1 = ex.ToString();
        }
        catch (NotSupportedException ex)
        {
          Logger.DefaultInstance.TryLog((object) this, (Exception) ex);
          str1 = ex.ToString();
        }
        catch (IOException ex)
        {
          Logger.DefaultInstance.TryLog((object) this, (Exception) ex);
          str1 = ex.ToString();
        }
        catch (ObjectDisposedException ex)
        {
          Logger.DefaultInstance.TryLog((object) this, (Exception) ex);
          str1 = ex.ToString();
        }
        catch (Exception ex)
        {
          Logger.DefaultInstance.TryLog((object) this, ex);
          str1 = ex.ToString();
        }
        finally
        {
          // Runs after success or failure alike; the stream is null only when OpenRead threw.
          fileStream?.Close();
        }
        return str1;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void Dispose(bool disposing)
    {
      // Makes repeated Dispose calls harmless.
      if (this.disposedValue)
        return;
      // Only the explicit Dispose path passes true and releases the hash object; the finalizer
      // path just sets the flag.
      if (disposing)
        this.cryptoOut.Dispose();
      this.disposedValue = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
      this.Dispose(true);
      // Stops the finalizer from running again for an object already cleaned up.
      GC.SuppressFinalize((object) this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    ~SHA2Generator() => this.Dispose(false);
  }
}
