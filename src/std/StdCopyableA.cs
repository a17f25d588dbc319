/*
 * A native value type whose copy operation passes both pointers straight to
 * Module1.ConcatenateStrings.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace std
{
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    [NativeCppClass]
    internal struct StdCopyableA
    {
        /// <summary>
        /// Takes raw pointers, so callers need an unsafe context.
        /// </summary>
        [SpecialName]
        public unsafe static void CopyFrom(StdCopyableA* a, StdCopyableA* b)
        {
            Module1.ConcatenateStrings(a, b);
        }
    }
}
