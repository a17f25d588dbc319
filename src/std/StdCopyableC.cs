using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace std
{
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    [NativeCppClass]
    internal struct StdCopyableC
    {
        [SpecialName]
        public unsafe static void CopyFrom(StdCopyableC* a, StdCopyableC* b)
        {

        }
    }
}
