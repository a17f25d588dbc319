// Stand-in for the C++ runtime heap (operator new, new[], delete and delete[] of msvcr). The project
// keeps native pointers in 32-bit fields, as its x86 original could, so this heap hands out blocks
// from one region mapped below 2 GB (libc mmap with a low address hint) and reuses what is freed.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
    [DllImport("libc", EntryPoint = "mmap")]
    static extern IntPtr MapRegion(IntPtr address, UIntPtr length, int protection, int flags, int file, IntPtr offset);

    [DllImport("libc", EntryPoint = "munmap")]
    static extern int UnmapRegion(IntPtr address, UIntPtr length);

    const long HeapRegionSize = 1L << 30;
    static byte* HeapRegion;
    static long HeapTop;
    static readonly SortedList<long, long> FreeBlocks = new SortedList<long, long>();
    static readonly Dictionary<long, long> UsedBlocks = new Dictionary<long, long>();

    public static void* @new(uint p0) => AllocateFromHeap(p0);

    public static void* AllocateBuffer(uint p0) => AllocateFromHeap(p0);

    public static void delete(void* p0) => FreeToHeap(p0);

    public static void ReleaseBuffer(void* p0) => FreeToHeap(p0);

    static void* AllocateFromHeap(uint size)
    {
        // Unlike C++ operator new, which leaves new memory uninitialised, every block here is
        // rounded up to 16 bytes and zero-filled.
        long length = Math.Max(16, (size + 15L) & ~15L);
        lock (UsedBlocks)
        {
            if (HeapRegion == null)
            {
                MapHeapRegion();
            }
            long offset = -1;
            foreach (KeyValuePair<long, long> block in FreeBlocks)
            {
                if (block.Value >= length)
                {
                    offset = block.Key;
                    FreeBlocks.Remove(offset);
                    if (block.Value > length)
                    {
                        FreeBlocks.Add(offset + length, block.Value - length);
                    }
                    break;
                }
            }
            if (offset < 0)
            {
                if (HeapTop + length > HeapRegionSize)
                {
                    throw new OutOfMemoryException("The C++ heap below 2 GB is exhausted.");
                }
                offset = HeapTop;
                HeapTop += length;
            }
            UsedBlocks.Add(offset, length);
            long* words = (long*)(HeapRegion + offset);
            for (long i = 0; i < length / 8; i++)
            {
                words[i] = 0;
            }
            return HeapRegion + offset;
        }
    }

    static void FreeToHeap(void* pointer)
    {
        lock (UsedBlocks)
        {
            long offset = (byte*)pointer - HeapRegion;
            // A pointer that this heap did not hand out, or one already freed, is ignored here
            // without error, whereas deleting such a pointer in C++ is undefined behaviour.
            if (pointer == null || !UsedBlocks.TryGetValue(offset, out long length))
            {
                return;
            }
            UsedBlocks.Remove(offset);
            int next = FreeBlocks.IndexOfKey(offset + length);
            if (next >= 0)
            {
                length += FreeBlocks.Values[next];
                FreeBlocks.RemoveAt(next);
            }
            int index = 0;
            while (index < FreeBlocks.Count && FreeBlocks.Keys[index] < offset)
            {
                index++;
            }
            if (index > 0 && FreeBlocks.Keys[index - 1] + FreeBlocks.Values[index - 1] == offset)
            {
                offset = FreeBlocks.Keys[index - 1];
                length += FreeBlocks.Values[index - 1];
                FreeBlocks.RemoveAt(index - 1);
            }
            if (offset + length == HeapTop)
            {
                HeapTop = offset;
            }
            else
            {
                FreeBlocks.Add(offset, length);
            }
        }
    }

    static void MapHeapRegion()
    {
        const int ReadWrite = 3, PrivateAnonymousNoReserve = 0x02 | 0x20 | 0x4000;
        for (long hint = 0x10000000; hint + HeapRegionSize <= 0x80000000L; hint += 0x10000000)
        {
            IntPtr region = MapRegion((IntPtr)hint, (UIntPtr)(ulong)HeapRegionSize, ReadWrite, PrivateAnonymousNoReserve, -1, IntPtr.Zero);
            if (region != (IntPtr)(-1) && region.ToInt64() + HeapRegionSize <= 0x80000000L)
            {
                HeapRegion = (byte*)region;
                return;
            }
            if (region != (IntPtr)(-1))
            {
                UnmapRegion(region, (UIntPtr)(ulong)HeapRegionSize);
            }
        }
        throw new OutOfMemoryException("No address range below 2 GB is free for the C++ heap.");
    }
}
