/*
 * Computes a file's SHA-1 hash as uppercase hexadecimal, with one shared hash object behind a lock
 * so concurrent calls run one at a time. Failures do not throw: each is logged through the default
 * logger's TryLog, and the exception text is returned in place of the hash, so only the content
 * tells a hash from an error. The standard dispose pattern releases the hash object.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace Torlalor.UpdateManager.Utilities
{
  public class SHA1Generator : ISHA1Generator, IDisposable
  {
    private static ISHA1Generator defaultInstance;
    /// <summary>
    /// Reused for every call; one HashAlgorithm instance cannot run ComputeHash concurrently, hence
    /// the lock in GenerateSHA1Hash.
    /// </summary>
    private System.Security.Cryptography.SHA1 cryptoOut;
    private bool disposedValue;

    public static ISHA1Generator DefaultInstance
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get
      {
        // Created on first read; a value assigned through the internal setter replaces it.
        if (SHA1Generator.defaultInstance == null)
          SHA1Generator.defaultInstance = (ISHA1Generator) new SHA1Generator();
        return SHA1Generator.defaultInstance;
      }
      [MethodImpl(MethodImplOptions.NoInlining)] internal set => SHA1Generator.defaultInstance = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SHA1Generator() => this.cryptoOut = (System.Security.Cryptography.SHA1) new System.Security.Cryptography.SHA1CryptoServiceProvider();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GenerateSHA1Hash(string fileName)
    {
      FileStream fileStream = (FileStream) null;
      // Locking on the hash object serializes callers of this instance only; another instance has
      // its own hash object and lock.
      lock (this.cryptoOut)
      {
        string str1;
        try
        {
          fileStream = File.OpenRead(fileName);
          byte[] hash = this.cryptoOut.ComputeHash((Stream) fileStream);
          StringBuilder stringBuilder = new StringBuilder();
          // Each byte becomes two uppercase hex digits, so SHA-1's 20 bytes give a 40-character
          // string; for example, byte 0x0A becomes 0A.
          for (int index = 0; index < hash.Length; ++index)
            stringBuilder.Append(hash[index].ToString("X2", (IFormatProvider) CultureInfo.InvariantCulture));
          str1 = stringBuilder.ToString();
        }
        catch (ArgumentOutOfRangeException ex)
        {
          // Every handler does the same thing, and the final Exception catch covers any type not
          // listed, so no exception leaves this method.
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
          // Closes the stream whether hashing succeeded or failed; it stays null when OpenRead
          // itself threw.
          fileStream?.Close();
        }
        return str1;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void Dispose(bool disposing)
    {
      // Repeat calls return at once, so Dispose is safe to call more than once.
      if (this.disposedValue)
        return;
      // The finalizer passes false, which leaves the hash object untouched and only marks the
      // instance disposed.
      if (disposing)
        this.cryptoOut.Dispose();
      this.disposedValue = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
      this.Dispose(true);
      // The finalizer is suppressed because managed cleanup has already run.
      GC.SuppressFinalize((object) this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    ~SHA1Generator() => this.Dispose(false);
  }
}
