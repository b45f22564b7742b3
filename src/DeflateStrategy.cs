/// <summary>
/// Deflate strategies pinned to zlib's numbers: 0 default, 1 filtered, 2 Huffman-only.
/// </summary>
public enum DeflateStrategy
{
	Default = 0,
	Filtered = 1,
	HuffmanOnly = 2
}
