/*
 * Decodes LZMA streams through a native decoder and encrypts or decrypts strings with 128-bit AES
 * in CBC mode. LzmaDecompress reads a 5-byte properties header and an 8-byte output length. It
 * then feeds 64 KiB chunks to the native decoder, passing in/out lengths through unmanaged int
 * cells. Encrypt and Decrypt share one 16-byte IV that GetIV creates once per install, stores in
 * PlayerPrefs and caches in ivCache. DeriveKey reads that cache, so GetIV must run first, as both
 * string methods ensure by setting the IV before the key.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace Util
{
public static class DataCodec {
        #region LZMASDK

        [DllImport("lzmasdk")]
        public static extern System.IntPtr LZMADecodeInit (System.IntPtr arg1);

        [DllImport("lzmasdk")]
        public static extern int LZMADecode (System.IntPtr context, [In] [Out] byte[] dst, int dstp, System.IntPtr dstlen, [In] [Out] byte[] src, int srcp, System.IntPtr srclen);

        [DllImport("lzmasdk")]
        public static extern void LZMADecodeDestroy (System.IntPtr context);
        
        /// <summary>
        /// Returns false when the 5-byte header or the 8-byte length cannot be read in full;
        /// otherwise it decodes until stream_src is exhausted and returns true. feedback receives
        /// each call's decoded byte count before clamping.
        /// </summary>
        public static bool LzmaDecompress(Stream stream_src, Stream stream_dst, Action<long> feedback)
        {
                byte[] buffer_src = new byte[65536];
                byte[] buffer_dst = new byte[65536];
                
                // The first 5 bytes go to LZMADecodeInit through unmanaged memory; a short read
                // returns before anything is allocated.
                int readsize = stream_src.Read(buffer_src, 0, 5);
                if (readsize != 5)
                {
                        return false;
                }

                IntPtr ptr_src = Marshal.AllocHGlobal(65536);
                IntPtr ptr_srclen = Marshal.AllocHGlobal(sizeof(int));
                IntPtr ptr_dstlen = Marshal.AllocHGlobal(sizeof(int));

                Marshal.Copy(buffer_src, 0, ptr_src, 5);

                IntPtr dec_ptr = LZMADecodeInit(ptr_src);

                readsize = stream_src.Read(buffer_src, 0, 8);
                if (readsize != 8)
                {
                        LZMADecodeDestroy(dec_ptr);
                        Marshal.FreeHGlobal(ptr_src);
                        Marshal.FreeHGlobal(ptr_srclen);
                        Marshal.FreeHGlobal(ptr_dstlen);
                        return false;
                }

                // Expected output size, read in the machine's byte order; it caps how many decoded
                // bytes are written to stream_dst.
                ulong llen = BitConverter.ToUInt64(buffer_src, 0);

                int[] arr = new int[1];
                
                while( true ) {
                
                int _readsize = stream_src.Read(buffer_src, 0, buffer_src.Length);

                int _srcp = 0;
                
                while (true)
                {
                        // Before each call the unmanaged cells hold the input bytes left in this
                        // chunk and the output room; afterwards they hold the bytes consumed and
                        // produced.
                        arr[0] = _readsize - _srcp;
                        Marshal.Copy(arr, 0, ptr_srclen, 1);

                        arr[0] = 65536;
                        Marshal.Copy(arr, 0, ptr_dstlen, 1);
                        
                        var ret = LZMADecode(dec_ptr, buffer_dst, 0, ptr_dstlen, buffer_src, _srcp, ptr_srclen);
                        
                        Marshal.Copy(ptr_srclen, arr, 0, 1);
                        int _src_proc = arr[0];
                        
                        Marshal.Copy(ptr_dstlen, arr, 0, 1);
                        int _dst_proc = arr[0];
                        
                        // Zero output ends work on this chunk and moves on to the next read.
                        if (_dst_proc == 0)
                        {
                                break;
                        }

                        ulong ll = (ulong)_dst_proc;
                        // Example: with llen 100000 and two 65536-byte outputs, 65536 and then
                        // 34464 bytes are written, leaving llen at 0 so any further output is
                        // dropped.
                        if (ll > llen)
                        {
                                ll = llen;
                        }

                        if (ll > 0)
                        {
                                stream_dst.Write(buffer_dst, 0, (int)ll);
                        }

                        llen -= ll;

                        feedback((long)_dst_proc);
                        
                        _srcp += _src_proc;
                }
                
                // A read of 0 bytes still runs the inner loop once with empty input, so the
                // decoder is called one more time before the outer loop ends.
                if (_readsize == 0)
                        {
                                break;
                        }
                        }
                        
                LZMADecodeDestroy(dec_ptr);
                
                Marshal.FreeHGlobal(ptr_src);
                Marshal.FreeHGlobal(ptr_srclen);
                Marshal.FreeHGlobal(ptr_dstlen);

                return true;
        }
        
        #endregion

        /// <summary>
        /// Process-wide copy of the 16-byte IV, also hashed by DeriveKey.
        /// </summary>
        private static byte[] ivCache = null;

        private static byte[] GetIV()
        {
                if (ivCache != null && ivCache.Length == 16)
                {
                        return ivCache;
                }

                // Stored as Base64. A missing, malformed or wrong-length value falls through and
                // is replaced by fresh random bytes, after which text encrypted under the old IV
                // no longer decrypts.
                string str = PlayerPrefs.GetString("_v", String.Empty);
                if (!String.IsNullOrEmpty(str))
                {
                        {
                                try
                                {
                                        byte[] bytes = Convert.FromBase64String(str);
                                        if (bytes.Length == 16)
                                        {
                                                ivCache = bytes;
                                                return bytes;
                                        }
                                }
                                catch (System.Exception)
                                {
                                        // Ignored.
                                }
                        }
                }

                ivCache = new byte[16];
                new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(ivCache);
                PlayerPrefs.SetString("_v", Convert.ToBase64String(ivCache));

                return ivCache;
        }
		
		/// <summary>
		/// Hashes ivCache and then the UTF-8 key with SHA-1, and keeps the first 16 bytes of
		/// sha1.Hash as the AES-128 key. ivCache must already be filled, or the first hash call
		/// throws.
		/// </summary>
		private static byte[] DeriveKey(string key)
		{
                using (var sha1 = System.Security.Cryptography.SHA1.Create())
                {
                        byte[] key_bytes = Encoding.UTF8.GetBytes(key);
                        byte[] hash = sha1.TransformFinalBlock(ivCache, 0, ivCache.Length);
                        hash = sha1.TransformFinalBlock(key_bytes, 0, key_bytes.Length);

                        byte[] ret = new byte[16];
                        Buffer.BlockCopy(sha1.Hash, 0, ret, 0, 16);

                        return ret;
                }
		}

		/// <summary>
		/// The UTF-8 bytes are padded up to the next multiple of 16, with a full extra block when
		/// already aligned, and then Base64-encoded. For example, a 5-byte string becomes 16 bytes
		/// and 24 characters.
		/// </summary>
		public static string Encrypt(this string src, string key)
		{
				using (var aes = Aes.Create())
				{
						aes.KeySize = 128;
						aes.BlockSize = 128;
						// The IV is set before the key because DeriveKey reads ivCache, which
						// GetIV fills.
						aes.IV = DataCodec.GetIV();
						aes.Key = DataCodec.DeriveKey(key);
						aes.Mode = CipherMode.CBC;
						
						byte[] buf = Encoding.UTF8.GetBytes(src);
				
						byte[] encrypted = aes.CreateEncryptor().TransformFinalBlock(buf, 0, buf.Length);

						return System.Convert.ToBase64String(encrypted);
				}
		}

		/// <summary>
		/// Succeeds only with the same key and the same stored IV that Encrypt used; non-Base64
		/// input throws FormatException from Convert.FromBase64String.
		/// </summary>
		public static string Decrypt(this string src, string key)
		{
				using (var aes = Aes.Create())
				{
						aes.KeySize = 128;
						aes.BlockSize = 128;
						aes.IV = DataCodec.GetIV();
						aes.Key = DataCodec.DeriveKey(key);
						aes.Mode = CipherMode.CBC;
						
						byte[] buf = Convert.FromBase64String(src);

						byte[] decrypted = aes.CreateDecryptor().TransformFinalBlock(buf, 0, buf.Length);

						return Encoding.UTF8.GetString(decrypted);
				}
		}


}
}
