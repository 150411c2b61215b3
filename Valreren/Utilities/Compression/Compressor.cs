/*
 * Lists compression options named after DeflateStream and GZipStream, plus None.
 */
namespace Valreren.Utilities.Compression
{
    public enum Compressor
    {
        DeflateStream,
        GZipStream,
        None
    }
}
