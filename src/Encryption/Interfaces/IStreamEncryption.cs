using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Zalrivel.Utils.Encryption.Interfaces;

/// <summary>
/// Provides encryption/decryption of streams.
/// <remarks>
/// This is managed through an interface so it is completely mockable.
/// </remarks>
/// </summary>
public interface IStreamEncryption
{
    /// <param name="resetStream">Resets the stream after this call.  Set to false to not automatically reset the stream before going ahead with a read.</param>
    Task<bool> GetIsEncryptedAsync(Stream sourceStream, bool resetStream = true);

    /// <summary>
    /// Reads and decrypts the whole stream to count its bytes, and leaves the stream at its end.
    /// </summary>
    Task<long> GetDecryptedSize(Stream encryptedStream, string keyString, HashAlgorithmName? algorithmName = null);

    /// <summary>
    /// Creates a decryption stream from a source stream given a key string.  It is possible to mess up the key for this method.
    /// This method may not work properly if you read any bytes from the stream before.
    /// </summary>
    /// <param name="algorithmName">Optional parameter for adding stronger/different encryption.  Default is SHA512.</param>
    Task<Stream> GetDecryptionStreamAsync(Stream sourceStream, string keyString, HashAlgorithmName? algorithmName = null);

    #region Decryption

    /// <summary>
    /// Decrypts a source stream to a destination stream.  This does not leave the source stream open when complete, so you must handle that externally.
    /// </summary>
    /// <param name="sourceStream">The encrypted stream that needs to be decrypted.</param>
    /// <param name="destinationStream">The stream that the decrypted output will be sent to.</param>
    /// <param name="keyString">The string used as a key for the decryption process.  This should match the string used to encrypt the stream.</param>
    /// <param name="algorithmName">Optional parameter for adding stronger/different encryption.  Default is SHA512.</param>
    Task DecryptStreamAsync(Stream sourceStream, Stream destinationStream, string keyString, HashAlgorithmName? algorithmName = null);

    #endregion Decryption

    #region Encryption

    /// <summary>
    /// Encrypts a source stream to a destination stream.  This does not leave the source stream open when complete, so you must handle that in your own method.
    /// </summary>
    /// <param name="sourceStream">The stream that will be encrypted and written to the destination stream.  The position of this stream will be set to 0 before writing.</param>
    /// <param name="destinationStream">The stream that will receive the encrypted output.  The position of this stream will be set to 0 before writing.  This stream will not be left open automatically when processing is completed.</param>
    /// <param name="keyString">The string used as a key for the encryption process.  This must match what is used in decryption.</param>
    /// <param name="algorithmName">Optional parameter for adding stronger/different encryption.  Default is SHA512.</param>
    Task EncryptStreamAsync(Stream sourceStream, Stream destinationStream, string keyString, HashAlgorithmName? algorithmName = null);

    #endregion Encryption
}
