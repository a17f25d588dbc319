/*
 * Empty native-layout struct; CopyFrom has no body, so copying one instance into another changes
 * nothing.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace std
{
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    [NativeCppClass]
    internal struct DrawTextureParametersAllocator
    {
        [SpecialName]
        public unsafe static void CopyFrom(DrawTextureParametersAllocator* a, DrawTextureParametersAllocator* b)
        {

        }
    }
}
