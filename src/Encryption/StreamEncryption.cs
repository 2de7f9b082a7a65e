using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Zalrivel.Utils.Encryption.Interfaces;

namespace Zalrivel.Utils.Encryption;

/// <summary>
/// Provides encryption/decryption of streams.
/// <remarks>
/// This is managed through an interface so it is completely mockable.
/// </remarks>
/// </summary>
public class StreamEncryption : IStreamEncryption
{
    /// <summary>
    /// Written at the start of every encrypted stream and compared as a UTF-8 string, so changing
    /// this text makes previously encrypted data unreadable.
    /// </summary>
    private const string IsEncryptedMarker = "(!~~~@Encrypted!@~~~!)";
    /// <summary>
    /// PBKDF2 iteration count; encryption and decryption must use the same value or the derived key
    /// will differ.
    /// </summary>
    private const int Iterations = 10000;
    /// <summary>
    /// Salt length in bytes, stored right after the marker; the reader depends on this fixed size
    /// to find the IV length field.
    /// </summary>
    private const int SaltSize = 8;

    /// <summary>
    /// Reads only as many bytes as the UTF-8 marker occupies and compares them with the marker; a
    /// stream shorter than the marker returns false.
    /// </summary>
    public async Task<bool> GetIsEncryptedAsync(Stream sourceStream, bool resetStream = true)
    {
        if (sourceStream == null)
            throw new ArgumentNullException(nameof(sourceStream));

        // With resetStream false, the position is left just past the marker so the caller can go
        // on to read the salt.
        if (resetStream)
            sourceStream.Seek(0, SeekOrigin.Begin);

        var byteLength = GetIsEncryptedMarkerBytes().Length;
        var isEncryptedMarkerBytes = new byte[byteLength];
        await sourceStream.ReadAsync(isEncryptedMarkerBytes, 0, byteLength);
        var readMarkerString =
            Encoding.UTF8.GetString(isEncryptedMarkerBytes);
        if (resetStream)
            sourceStream.Seek(0, SeekOrigin.Begin);

        return readMarkerString == IsEncryptedMarker;
    }

    /// <summary>
    /// Decrypts the whole stream only to count the plaintext bytes, so the cost grows with the
    /// stream's length.
    /// </summary>
    public async Task<long> GetDecryptedSize(Stream encryptedStream, string keyString, HashAlgorithmName? algorithmName = null)
    {
        using (var decryptionStream = await GetDecryptionStreamAsync(encryptedStream, keyString, algorithmName))
        {
            long size = 0;
            var buffer = new byte[1024];
            // Starts at 1 so the loop runs at least once; a read of 0 marks the end of the stream.
            int bytesRead = 1;
            while (bytesRead > 0)
            {
                bytesRead = decryptionStream.Read(buffer);
                size += bytesRead;
            }
            return size;
        }
    }

    /// <summary>
    /// The returned CryptoStream wraps sourceStream, which must stay open and unread for as long as
    /// the result is used.
    /// </summary>
    public async Task<Stream> GetDecryptionStreamAsync(Stream sourceStream, string keyString, HashAlgorithmName? algorithmName = null)
    {
        if (sourceStream == null)
            throw new ArgumentNullException(nameof(sourceStream));

        if (string.IsNullOrWhiteSpace(keyString))
            throw new ArgumentNullException(nameof(keyString));

        algorithmName = algorithmName ?? HashAlgorithmName.SHA512;

        // Header parsing assumes position 0, so any bytes already read are skipped over.
        sourceStream.Seek(0, SeekOrigin.Begin);
        using var aes = Aes.Create();

        var isEncrypted = await GetIsEncryptedAsync(sourceStream, false);

        if (isEncrypted == false)
            throw new Exception("Not an encrypted stream.");

        // Header layout: marker, 8-byte salt, 4-byte IV length, IV, ciphertext. It must match the
        // order written by EncryptStreamAsync.
        var salt = new byte[SaltSize];
        await sourceStream.ReadAsync(salt, 0, salt.Length);

        //Get IV length
        byte[] ivLengthBytes = new byte[4];
        await sourceStream.ReadAsync(ivLengthBytes, 0, ivLengthBytes.Length);
        // Uses the machine's byte order, matching BitConverter.GetBytes on the writing side; for
        // AES's 128-bit block the expected value is 16.
        int ivLength = BitConverter.ToInt32(ivLengthBytes);
        if (ivLength != aes.BlockSize / 8)
            throw new CryptographicException("Invalid IV length.");

        // Read the IV from the encrypted stream
        var iv = new byte[ivLength];
        await sourceStream.ReadAsync(iv, 0, iv.Length);

        // The key is derived from the password and the stored salt, so the same password and salt
        // always give the same key.
        var passwordBytes = new Rfc2898DeriveBytes(keyString, salt, Iterations, algorithmName.Value);

        aes.Mode = CipherMode.CBC;
        aes.Padding = PaddingMode.PKCS7;
        aes.Key = passwordBytes.GetBytes(aes.KeySize / 8);
        aes.IV = iv;

        var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

        return new CryptoStream(sourceStream, decryptor, CryptoStreamMode.Read);
    }

    #region Decryption

    /// <summary>
    /// Decrypts a source stream to a destination stream.  This does not leave the source stream open when complete, so you must handle that externally.
    /// </summary>
    /// <param name="sourceStream">The encrypted stream that needs to be decrypted.</param>
    /// <param name="destinationStream">The stream that the decrypted output will be sent to.</param>
    /// <param name="keyString">The string used as a key for the decryption process.  This should match the string used to encrypt the stream.</param>
    /// <param name="algorithmName">Optional parameter for adding stronger/different encryption.  Default is SHA512.</param>
    public async Task DecryptStreamAsync(Stream sourceStream, Stream destinationStream, string keyString, HashAlgorithmName? algorithmName = null)
    {
        // Decryption mirrors GetDecryptionStreamAsync but copies the output and disposes the
        // crypto stream, which also closes sourceStream.
        ValidateArguments(sourceStream, destinationStream, keyString);
        algorithmName = algorithmName ?? HashAlgorithmName.SHA512;

        sourceStream.Seek(0, SeekOrigin.Begin);
        using (var aes = Aes.Create())
        {
            var isEncrypted = await GetIsEncryptedAsync(sourceStream, false);
            if (isEncrypted == false)
                throw new Exception("Not an encrypted stream.");

            var salt = new byte[SaltSize];
            await sourceStream.ReadAsync(salt, 0, salt.Length);

            //Get IV length
            byte[] ivLengthBytes = new byte[4];
            await sourceStream.ReadAsync(ivLengthBytes, 0, ivLengthBytes.Length);
            int ivLength = BitConverter.ToInt32(ivLengthBytes);
            if (ivLength != aes.BlockSize / 8)
                throw new CryptographicException("Invalid IV length.");

            // Read the IV from the encrypted stream
            var iv = new byte[ivLength];
            await sourceStream.ReadAsync(iv, 0, iv.Length);

            var passwordBytes = new Rfc2898DeriveBytes(keyString, salt, Iterations, algorithmName.Value);

            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = passwordBytes.GetBytes(aes.KeySize / 8);
            aes.IV = iv;

            using (var decryptor = aes.CreateDecryptor(aes.Key, aes.IV))
            {
                using (var decryptStream = new CryptoStream(sourceStream, decryptor, CryptoStreamMode.Read))
                {
                    // With PKCS7 padding, a wrong key usually surfaces here as a
                    // CryptographicException once the final block is read.
                    await decryptStream.CopyToAsync(destinationStream);
                    decryptStream.Flush();
                }
            }
        }
    }

    #endregion Decryption

    #region Encryption

    /// <summary>
    /// Encrypts a source stream to a destination stream.  This does not leave the source stream open when complete, so you must handle that in your own method.
    /// </summary>
    /// <param name="sourceStream">The stream that will be encrypted and written to the destination stream.  The position of this stream will be set to 0 before writing.</param>
    /// <param name="destinationStream">The stream that will receive the encrypted output.  The position of this stream will be set to 0 before writing.  This stream will not be left open automatically when processing is completed.</param>
    /// <param name="keyString">The string used as a key for the encryption process.  This must match what is used in decryption.</param>
    /// <param name="algorithmName">Optional parameter for adding stronger/different encryption.  Default is SHA512.</param>
    public async Task EncryptStreamAsync(Stream sourceStream, Stream destinationStream, string keyString, HashAlgorithmName? algorithmName = null)
    {
        ValidateArguments(sourceStream, destinationStream, keyString);
        algorithmName = algorithmName ?? HashAlgorithmName.SHA512;

        // A fresh random salt and IV per call mean that encrypting the same input twice gives
        // different output.
        var salt = GenerateRandomBytes(SaltSize);
        var passwordBytes = new Rfc2898DeriveBytes(keyString, salt, Iterations, algorithmName.Value);

        using (var aes = Aes.Create())
        {
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = passwordBytes.GetBytes(aes.KeySize / 8);
            aes.IV = GenerateRandomBytes(aes.BlockSize / 8);

            // Output always starts at position 0, and any data the destination stream already held
            // is cleared, so the header begins it and no old bytes follow the ciphertext.
            destinationStream.Seek(0, SeekOrigin.Begin);
            destinationStream.SetLength(0);

            var isEncryptedMarkerBytes = GetIsEncryptedMarkerBytes();
            await destinationStream.WriteAsync(isEncryptedMarkerBytes, 0, isEncryptedMarkerBytes.Length);

            await destinationStream.WriteAsync(salt);

            // Writes the IV length as 4 bytes, for example 16 for AES's 128-bit block; the reader
            // rejects any other value.
            await destinationStream.WriteAsync(BitConverter.GetBytes(aes.IV.Length), 0, 4);

            await destinationStream.WriteAsync(aes.IV);

            using (var encryptor = aes.CreateEncryptor(aes.Key, aes.IV))
            {
                using (var cryptoStream = new CryptoStream(destinationStream, encryptor, CryptoStreamMode.Write))
                {
                    await sourceStream.CopyToAsync(cryptoStream);
                    // Writes the final padded block; without it the last partial block would be
                    // missing from the output.
                    cryptoStream.FlushFinalBlock();
                }
            }
        }
    }

    #endregion Encryption

    #region routine methods

    private void ValidateArguments(Stream sourceStream, Stream destinationStream, string keyString)
    {
        if (sourceStream == null)
            throw new ArgumentNullException(nameof(sourceStream));

        if (destinationStream == null)
            throw new ArgumentNullException(nameof(destinationStream));

        if (string.IsNullOrWhiteSpace(keyString))
            throw new ArgumentNullException(nameof(keyString));
    }

    private static byte[] GenerateRandomBytes(int numberOfBytes)
    {
        return RandomNumberGenerator.GetBytes(numberOfBytes);
    }

    /// <summary>
    /// Converts the encrypted marker to a byte array.  This allows encrypted streams to be identified.
    /// </summary>
    private byte[] GetIsEncryptedMarkerBytes()
    {
        return Encoding.UTF8.GetBytes(IsEncryptedMarker);
    }

    #endregion routine methods
}
