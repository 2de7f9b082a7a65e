// Formats a phone number, turns a camel-case name into a sentence and a URL segment, and encrypts
// and decrypts a text, all with services resolved the way a host resolves them.
// Usage: dotnet run -- <phone> <CamelCaseName> <text> <key>
using System;
using System.IO;
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Zalrivel.Utils;
using Zalrivel.Utils.Encryption.Interfaces;
using Zalrivel.Utils.Strings.Interfaces;

if (args.Length < 4)
{
    Console.WriteLine("Usage: dotnet run -- <phone> <CamelCaseName> <text> <key>");
    return 1;
}

var services = new ServiceCollection();
services.AddLogging();
services.AddZalrivelUtils();
using var provider = services.BuildServiceProvider();

var phoneUtils = provider.GetRequiredService<IPhoneUtils>();
var stringHelper = provider.GetRequiredService<IStringHelper>();
var encryption = provider.GetRequiredService<IStreamEncryption>();

Console.WriteLine($"Phone: {phoneUtils.FormatPhone(args[0])}");
var sentence = stringHelper.ConvertCamelCaseToSentence(args[1]);
Console.WriteLine($"Sentence: {sentence}");
Console.WriteLine($"URL: {stringHelper.TransformForUrl(sentence)}");

var encrypted = new MemoryStream();
await encryption.EncryptStreamAsync(new MemoryStream(Encoding.UTF8.GetBytes(args[2])), encrypted, args[3]);
// The encryption closes the destination stream, so its bytes are read back with ToArray.
var encryptedStream = new MemoryStream(encrypted.ToArray());
Console.WriteLine($"Encrypted: {encryptedStream.Length} bytes, marked as encrypted: {await encryption.GetIsEncryptedAsync(encryptedStream)}");
var decrypted = new MemoryStream();
await encryption.DecryptStreamAsync(encryptedStream, decrypted, args[3]);
Console.WriteLine($"Decrypted: {Encoding.UTF8.GetString(decrypted.ToArray())}");
return 0;
