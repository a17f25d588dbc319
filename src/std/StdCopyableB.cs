/*
 * Same shape as StdCopyableA, but CopyFrom passes both pointers to Module1.ConcatenateWideStrings
 * instead.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace std
{
    [NativeCppClass]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    internal struct StdCopyableB
    {
        /// <summary>
        /// Static and pointer-based, so it can only be called from an unsafe context.
        /// </summary>
        [SpecialName]
        public unsafe static void CopyFrom(StdCopyableB* a, StdCopyableB* b)
        {
            Module1.ConcatenateWideStrings(a, b);
        }
    }
}
