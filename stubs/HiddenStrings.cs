// Stand-in for the program's hidden string table (Ao.pV), which is not part of this source.
// The strings are not decoded here: every id reads as an empty string.
namespace Ao
{
    internal static class pV
    {
        public static string znn(int id)
        {
            return string.Empty;
        }
    }
}
