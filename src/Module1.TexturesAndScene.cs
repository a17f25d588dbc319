internal partial class Module1
{
    /// <summary>
    /// Comparator over two ushort indices into the pgTile array, whose elements are 248 bytes
    /// apart. For each tile it takes the midpoint of the float triples at offsets 24/28/32 and
    /// 108/112/116, subtracts the ray origin, and squares the result to get a squared distance. It
    /// returns tile1's squared distance minus tile2's, truncated to int, so a nearer tile1 gives a
    /// negative result. For example, 10.7 - 4.2 = 6.5 returns 6, but any gap under 1.0 returns 0
    /// and the two tiles count as equal.
    /// </summary>
    internal static unsafe int CompareTileDistance(void* piVoidTile1, void* piVoidTile2)
    {
        CTile* tile1 = (CTile*)((byte*)pgTile + *(ushort*)piVoidTile1 * 248);
        CTile* tile2 = (CTile*)((byte*)pgTile + *(ushort*)piVoidTile2 * 248);
        // The origin's Y and Z components sit 4 and 8 bytes past pgRayOrigin, and X is read
        // straight from pgRayOrigin.
        C3DVector* rayY = (C3DVector*)((ulong)pgRayOrigin + 4UL);
        C3DVector* rayZ = (C3DVector*)((ulong)pgRayOrigin + 8UL);
        // Each coordinate is summed and halved in double, then narrowed back to float before the
        // origin is subtracted.
        float offsetX1 = (float)(((double)*(float*)((ulong)tile1 + 108UL) + *(float*)((ulong)tile1 + 24UL)) * 0.5 - *(float*)pgRayOrigin);
        float offsetY1 = (float)(((double)*(float*)((ulong)tile1 + 112UL) + *(float*)((ulong)tile1 + 28UL)) * 0.5 - *(float*)rayY);
        float offsetZ1 = (float)(((double)*(float*)((ulong)tile1 + 32UL) + *(float*)((ulong)tile1 + 116UL)) * 0.5 - *(float*)rayZ);
        float offsetX2 = (float)(((double)*(float*)((ulong)tile2 + 108UL) + *(float*)((ulong)tile2 + 24UL)) * 0.5 - *(float*)pgRayOrigin);
        float offsetY2 = (float)(((double)*(float*)((ulong)tile2 + 112UL) + *(float*)((ulong)tile2 + 28UL)) * 0.5 - *(float*)rayY);
        float offsetZ2 = (float)(((double)*(float*)((ulong)tile2 + 32UL) + *(float*)((ulong)tile2 + 116UL)) * 0.5 - *(float*)rayZ);
        double distanceY1 = offsetY1;
        double distanceX1 = offsetX1;
        double distanceZ1 = offsetZ1;
        double distanceX2 = offsetX2;
        double distanceY2 = offsetY2;
        double distanceZ2 = offsetZ2;
        // Each squared term is narrowed to float before the sum, so the ordering follows float
        // precision rather than double.
        return (int)((double)(float)(distanceX1 * distanceX1) + (double)(float)(distanceY1 * distanceY1) + (float)(distanceZ1 * distanceZ1) - (float)(distanceX2 * distanceX2) - (float)(distanceY2 * distanceY2) - (float)(distanceZ2 * distanceZ2));
    }
    /// <summary>
    /// The slot holds a 32-bit pointer. A nonzero one goes to ReleaseBuffer and the slot is then
    /// zeroed, so a second call finds zero and does nothing.
    /// </summary>
    internal static unsafe void ReleaseDirectionalLight(SDirectionalLight** rpArray)
    {
        uint pointer = (uint)*(int*)rpArray;
        if (pointer != 0u)
        {
            ReleaseBuffer((void*)pointer);
            *(int*)rpArray = 0;
        }
    }
    /// <summary>
    /// Same release-and-zero pattern as ReleaseDirectionalLight, applied to a point-light slot.
    /// </summary>
    internal static unsafe void ReleasePointLight(SPointLight** rpArray)
    {
        uint pointer = (uint)*(int*)rpArray;
        if (pointer != 0u)
        {
            ReleaseBuffer((void*)pointer);
            *(int*)rpArray = 0;
        }
    }
    /// <summary>
    /// Same release-and-zero pattern, applied to a spot-light slot.
    /// </summary>
    internal static unsafe void ReleaseSpotLight(SSpotLight** rpArray)
    {
        uint pointer = (uint)*(int*)rpArray;
        if (pointer != 0u)
        {
            ReleaseBuffer((void*)pointer);
            *(int*)rpArray = 0;
        }
    }
    /// <summary>
    /// The product is truncated to 16 bits, so inputs above 255 wrap: 300 gives 90000, which is
    /// stored as 90000 - 65536 = 24464.
    /// </summary>
    internal static ushort Square(ushort Value)
    {
        return (ushort)(Value * Value);
    }
    /// <summary>
    /// Release-and-zero pattern for a render-properties slot. A null slot is left alone.
    /// </summary>
    internal static unsafe void ReleaseRenderProperties(SRenderProperties** rpArray)
    {
        uint pointer = (uint)*(int*)rpArray;
        if (pointer != 0u)
        {
            ReleaseBuffer((void*)pointer);
            *(int*)rpArray = 0;
        }
    }
    /// <summary>
    /// Clears only the first word of the iterator, which the iterator helpers below use as the
    /// owning-container pointer, and returns the same iterator.
    /// </summary>
    internal static unsafe std._Iterator_base* ResetIterator(std._Iterator_base* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }
    /// <summary>
    /// The leading byte of SDrawTextureParameters acts as an ownership flag. The buffer pointer at
    /// offset 52 is released only when that flag is nonzero, and it is zeroed afterwards so a
    /// repeated call is harmless.
    /// </summary>
    internal static unsafe void ReleaseTextureParameters(SDrawTextureParameters* parameters)
    {
        if (*(byte*)parameters != 0)
        {
            uint pointer = (uint)*(int*)((ulong)parameters + 52UL);
            if (pointer != 0u)
            {
                ReleaseBuffer((void*)pointer);
                *(int*)((ulong)parameters + 52UL) = 0;
            }
        }
    }
    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe SSpriteVertex* ToSpriteVertexPointer(SSpriteVertex* vertex)
    {
        return vertex;
    }
    /// <summary>
    /// Zeroes the begin (offset 4), end (offset 8) and capacity-end (offset 12) words of the
    /// vector. It releases nothing, so calling it on a vector that still owns storage loses that
    /// storage. The word at offset 0 is kept.
    /// </summary>
    internal static unsafe std.DrawTextureParametersVector* ResetBuffer(std.DrawTextureParametersVector* buffer)
    {
        *(int*)((ulong)buffer + 4UL) = 0;
        *(int*)((ulong)buffer + 8UL) = 0;
        *(int*)((ulong)buffer + 12UL) = 0;
        return buffer;
    }
    /// <summary>
    /// Tears down the vector. First each element in [begin, end) gives up its owned buffer through
    /// ReleaseRange, then the storage block itself is deleted. All three words are zeroed last, so
    /// the vector reads as empty even when it started with no storage (begin 0).
    /// </summary>
    internal static unsafe void ReleaseBuffer(std.DrawTextureParametersVector* buffer)
    {
        uint begin = (uint)*(int*)((ulong)buffer + 4UL);
        if (begin != 0u)
        {
            ReleaseRange(buffer, (SDrawTextureParameters*)begin, (SDrawTextureParameters*)*(int*)((ulong)buffer + 8UL));
            delete((void*)*(int*)((ulong)buffer + 4UL));
        }
        *(int*)((ulong)buffer + 4UL) = 0;
        *(int*)((ulong)buffer + 8UL) = 0;
        *(int*)((ulong)buffer + 12UL) = 0;
    }
    /// <summary>
    /// An iterator here is two words: the container pointer at offset 0 and the element pointer at
    /// offset 4. The container word is cleared before validation, then filled in once begin &lt;=
    /// end has been checked.
    /// </summary>
    internal static unsafe std.DrawTextureParametersIterator* GetBufferBegin(std.DrawTextureParametersVector* buffer, std.DrawTextureParametersIterator* iterator)
    {
        SDrawTextureParameters* begin = (SDrawTextureParameters*)*(int*)((ulong)buffer + 4UL);
        *(int*)iterator = 0;
        // A begin pointer above end means the vector is corrupt, and _invalid_parameter_noinfo is
        // reported.
        if ((uint)begin > (uint)*(int*)((ulong)buffer + 8UL))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)buffer;
        *(int*)((ulong)iterator + 4UL) = (int)begin;
        return iterator;
    }
    /// <summary>
    /// Mirror of GetBufferBegin. It builds an iterator at the end pointer after the same begin
    /// &lt;= end check.
    /// </summary>
    internal static unsafe std.DrawTextureParametersIterator* GetBufferEnd(std.DrawTextureParametersVector* buffer, std.DrawTextureParametersIterator* iterator)
    {
        SDrawTextureParameters* end = (SDrawTextureParameters*)*(int*)((ulong)buffer + 8UL);
        *(int*)iterator = 0;
        if ((uint)*(int*)((ulong)buffer + 4UL) > (uint)end)
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)buffer;
        *(int*)((ulong)iterator + 4UL) = (int)end;
        return iterator;
    }
    /// <summary>
    /// After validating begin &lt;= end twice, it copies the empty range [end, end) to begin. That
    /// copy constructs nothing and returns begin itself, so newEnd equals begin. ReleaseRange then
    /// releases every element's owned buffer, and end is set to begin. The net effect is an empty
    /// vector that keeps its storage and capacity.
    /// </summary>
    internal static unsafe void RelocateBuffer(std.DrawTextureParametersVector* buffer)
    {
        SDrawTextureParameters* end = (SDrawTextureParameters*)*(int*)((ulong)buffer + 8UL);
        if ((uint)*(int*)((ulong)buffer + 4UL) > (uint)end)
        {
            _invalid_parameter_noinfo();
        }
        SDrawTextureParameters* begin = (SDrawTextureParameters*)*(int*)((ulong)buffer + 4UL);
        if ((uint)begin > (uint)*(int*)((ulong)buffer + 8UL))
        {
            _invalid_parameter_noinfo();
        }
        // With begin == end there is nothing to release, and the end pointer stays as it is.
        if (begin != end)
        {
            SDrawTextureParameters* newEnd = UninitializedCopyRange(end, (SDrawTextureParameters*)*(int*)((ulong)buffer + 8UL), begin);
            ReleaseRange(buffer, newEnd, (SDrawTextureParameters*)*(int*)((ulong)buffer + 8UL));
            *(int*)((ulong)buffer + 8UL) = (int)newEnd;
        }
    }
    /// <summary>
    /// Ordering is only meaningful between iterators of the same non-null container. Otherwise
    /// _invalid_parameter_noinfo is reported before the element addresses are compared as unsigned
    /// values.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorLessThan(std.DrawTextureParametersConstIterator* iterator, std.DrawTextureParametersConstIterator* _Right)
    {
        uint container = (uint)*(int*)iterator;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return (uint)*(int*)((ulong)iterator + 4UL) < (uint)*(int*)((ulong)_Right + 4UL);
    }
    /// <summary>
    /// Always starts the vector empty. A capacity of 0 returns false without allocating. A capacity
    /// above 76695844, the same value MaxBufferSize reports, goes to ThrowVectorTooLong. Otherwise
    /// begin and end both point at the new storage, so the size is 0, and capacity-end is storage +
    /// capacity * 56. For example, a capacity of 4 puts capacity-end at storage + 224.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AllocateBuffer(std.DrawTextureParametersVector* buffer, uint _Capacity)
    {
        *(int*)((ulong)buffer + 4UL) = 0;
        *(int*)((ulong)buffer + 8UL) = 0;
        *(int*)((ulong)buffer + 12UL) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }
        if (76695844u < _Capacity)
        {
            ThrowVectorTooLong();
        }
        // The vector itself is passed as the allocator argument, so the allocator is taken from
        // the start of the vector object.
        SDrawTextureParameters* storage = AllocateElements((std.DrawTextureParametersAllocator*)buffer, _Capacity);
        *(int*)((ulong)buffer + 4UL) = (int)storage;
        *(int*)((ulong)buffer + 8UL) = (int)storage;
        *(int*)((ulong)buffer + 12UL) = (int)_Capacity * 56 + (int)storage;
        return true;
    }
    /// <summary>
    /// Walks [_First, _Last) in 56-byte steps. field points at each element's offset-52 buffer
    /// pointer, and field - 52 is the element start with its ownership flag. Only flagged elements
    /// with a non-null pointer are released and zeroed. _Last must be reachable from _First in
    /// whole 56-byte steps, or the loop never meets it.
    /// </summary>
    internal static unsafe void ReleaseRange(std.DrawTextureParametersVector* buffer, SDrawTextureParameters* _First, SDrawTextureParameters* _Last)
    {
        if (_First != _Last)
        {
            byte* field = (byte*)_First + 52;
            do
            {
                if (*(field - 52) != 0)
                {
                    uint pointer = (uint)*(int*)field;
                    if (pointer != 0u)
                    {
                        ReleaseBuffer((void*)pointer);
                        *(int*)field = 0;
                    }
                }
                // The loop advances before it tests, so the range must be non-empty on entry. The
                // enclosing _First != _Last check guarantees this.
                field += 56;
            } while ((SDrawTextureParameters*)(field - 52) != _Last);
        }
    }
    /// <summary>
    /// Same sequence as ReleaseBuffer on a vector: release each element, delete the storage, then
    /// zero begin, end and capacity-end.
    /// </summary>
    internal static unsafe void FreeBuffer(std.DrawTextureParametersVector* buffer)
    {
        uint begin = (uint)*(int*)((ulong)buffer + 4UL);
        if (begin != 0u)
        {
            ReleaseRange(buffer, (SDrawTextureParameters*)begin, (SDrawTextureParameters*)*(int*)((ulong)buffer + 8UL));
            delete((void*)*(int*)((ulong)buffer + 4UL));
        }
        *(int*)((ulong)buffer + 4UL) = 0;
        *(int*)((ulong)buffer + 8UL) = 0;
        *(int*)((ulong)buffer + 12UL) = 0;
    }
    /// <summary>
    /// Returns holder unchanged and ignores the allocator argument.
    /// </summary>
    internal static unsafe std.AllocatorHolder* WithAllocator(std.AllocatorHolder* holder, std.DrawTextureParametersAllocator* _Al)
    {
        return holder;
    }
    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std.DrawTextureParametersAllocator* GetAllocator(std.DrawTextureParametersAllocator* allocator)
    {
        return allocator;
    }
    /// <summary>
    /// The second allocator is ignored, and the first is returned unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.DrawTextureParametersAllocator* GetAllocator(std.DrawTextureParametersAllocator* allocator, std.DrawTextureParametersAllocator* other)
    {
        return allocator;
    }
    /// <summary>
    /// Accepts any pointer from begin to end inclusive, so an end iterator is valid. A null
    /// container or a pointer outside that span is reported through _invalid_parameter_noinfo
    /// before the two iterator words are written.
    /// </summary>
    internal static unsafe std.DrawTextureParametersIterator* MakeIteratorAt(std.DrawTextureParametersIterator* iterator, SDrawTextureParameters* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)iterator = 0;
        if (_Pvector == null || (uint)*(int*)((ulong)_Pvector + 4UL) > (uint)_Ptr || (uint)_Ptr > (uint)*(int*)((ulong)_Pvector + 8UL))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)_Pvector;
        *(int*)((ulong)iterator + 4UL) = (int)_Ptr;
        return iterator;
    }
    /// <summary>
    /// This constant matches the capacity limit enforced in AllocateBuffer.
    /// </summary>
    internal static unsafe uint MaxBufferSize(std.DrawTextureParametersVector* buffer)
    {
        return 76695844u;
    }
    /// <summary>
    /// Deletes the whole block at _Ptr. The element count is not used, and no elements are
    /// destroyed here.
    /// </summary>
    internal static unsafe void DeallocateElements(std.DrawTextureParametersAllocator* allocator, SDrawTextureParameters* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }
    /// <summary>
    /// Const counterpart of MakeIteratorAt, with the same inclusive [begin, end] bounds check.
    /// </summary>
    internal static unsafe std.DrawTextureParametersConstIterator* MakeConstIteratorAt(std.DrawTextureParametersConstIterator* iterator, SDrawTextureParameters* _Ptr, std._Container_base* _Pvector)
    {
        *(int*)iterator = 0;
        if (_Pvector == null || (uint)*(int*)((ulong)_Pvector + 4UL) > (uint)_Ptr || (uint)_Ptr > (uint)*(int*)((ulong)_Pvector + 8UL))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)iterator = (int)_Pvector;
        *(int*)((ulong)iterator + 4UL) = (int)_Ptr;
        return iterator;
    }
    /// <summary>
    /// Requires both iterators to belong to the same non-null container, then compares only the
    /// element pointers.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqual(std.DrawTextureParametersConstIterator* iterator, std.DrawTextureParametersConstIterator* _Right)
    {
        uint container = (uint)*(int*)iterator;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((ulong)iterator + 4UL) != *(int*)((ulong)_Right + 4UL);
    }
    /// <summary>
    /// Clears the first word of the holder and returns it.
    /// </summary>
    internal static unsafe std.PairHolder* ResetPairHolder(std.PairHolder* holder)
    {
        *(int*)holder = 0;
        return holder;
    }
    /// <summary>
    /// Reports the same element limit as MaxBufferSize.
    /// </summary>
    internal static unsafe uint MaxAllocatorSize(std.DrawTextureParametersAllocator* allocator)
    {
        return 76695844u;
    }
    /// <summary>
    /// Same container check as IteratorNotEqual. It returns true when both element pointers match.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorEqual(std.DrawTextureParametersConstIterator* iterator, std.DrawTextureParametersConstIterator* _Right)
    {
        uint container = (uint)*(int*)iterator;
        if (container == 0u || (int)container != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((ulong)iterator + 4UL) == *(int*)((ulong)_Right + 4UL);
    }
    /// <summary>
    /// The end of the destination range is computed before copying: _Dest plus the element count
    /// times 56. For example, 3 elements give _Dest + 168. The loop keeps one byte offset between
    /// source and destination and copy-constructs each element through ConstructElement. The return
    /// value always equals _Dest for an empty range.
    /// </summary>
    internal static unsafe SDrawTextureParameters* UninitializedCopyRange(SDrawTextureParameters* _First, SDrawTextureParameters* _Last, SDrawTextureParameters* _Dest)
    {
        SDrawTextureParameters* result = (SDrawTextureParameters*)((byte*)_Dest + ((byte*)_Last - (byte*)_First) / 56 * 56);
        SDrawTextureParameters* source = _First;
        if (_First != _Last)
        {
            int distance = (int)((byte*)_Dest - (byte*)_First);
            do
            {
                ConstructElement((SDrawTextureParameters*)((byte*)source + distance), source);
                source = (SDrawTextureParameters*)((byte*)source + 56);
            } while (source != _Last);
        }
        return result;
    }
    /// <summary>
    /// Same per-element release as ReleaseRange: flagged elements give up their offset-52 buffer,
    /// and the slot is zeroed.
    /// </summary>
    internal static unsafe void DestroyRange(SDrawTextureParameters* _First, SDrawTextureParameters* _Last, std.DrawTextureParametersAllocator* _Al)
    {
        if (_First != _Last)
        {
            byte* field = (byte*)_First + 52;
            do
            {
                if (*(field - 52) != 0)
                {
                    uint pointer = (uint)*(int*)field;
                    if (pointer != 0u)
                    {
                        ReleaseBuffer((void*)pointer);
                        *(int*)field = 0;
                    }
                }
                field += 56;
            } while ((SDrawTextureParameters*)(field - 52) != _Last);
        }
    }
    /// <summary>
    /// Reads the 32-bit pointer stored at _It.
    /// </summary>
    internal static unsafe SDrawTextureParameters* GetIteratorTarget(SDrawTextureParameters** _It)
    {
        return (SDrawTextureParameters*)*(int*)_It;
    }
    /// <summary>
    /// Returns the tag unchanged. The range arguments only select this overload.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* SelectIteratorTag(std.random_access_iterator_tag* tag, SDrawTextureParameters** first, SDrawTextureParameters** last)
    {
        return tag;
    }
    /// <summary>
    /// Returns a default tag value and does not examine the range.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag DefaultIteratorTag(SDrawTextureParameters** first, SDrawTextureParameters** last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }
    /// <summary>
    /// Same copy as UninitializedCopyRange. The three tag arguments only choose the overload and do
    /// not affect the copy.
    /// </summary>
    internal static unsafe SDrawTextureParameters* UninitializedCopyDispatch(SDrawTextureParameters* _First, SDrawTextureParameters* _Last, SDrawTextureParameters* _Dest, std.random_access_iterator_tag iteratorCategory, std._Nonscalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
    {
        SDrawTextureParameters* result = (SDrawTextureParameters*)((byte*)_Dest + ((byte*)_Last - (byte*)_First) / 56 * 56);
        SDrawTextureParameters* source = _First;
        if (_First != _Last)
        {
            int distance = (int)((byte*)_Dest - (byte*)_First);
            do
            {
                ConstructElement((SDrawTextureParameters*)((byte*)source + distance), source);
                source = (SDrawTextureParameters*)((byte*)source + 56);
            } while (source != _Last);
        }
        return result;
    }
    /// <summary>
    /// Same release walk as the other DestroyRange, but it advances the element pointer directly
    /// instead of a field pointer.
    /// </summary>
    internal static unsafe void DestroyRange(SDrawTextureParameters* _First, SDrawTextureParameters* _Last, std.DrawTextureParametersAllocator* _Al, std._Nonscalar_ptr_iterator_tag pointerCategory)
    {
        if (_First != _Last)
        {
            do
            {
                if (*(byte*)_First != 0)
                {
                    uint pointer = (uint)*(int*)((byte*)_First + 52);
                    if (pointer != 0u)
                    {
                        ReleaseBuffer((void*)pointer);
                        *(int*)((byte*)_First + 52) = 0;
                    }
                }
                _First = (SDrawTextureParameters*)((byte*)_First + 56);
            } while (_First != _Last);
        }
    }
    /// <summary>
    /// Destroys one element in place. The buffer at offset 52 is released only if the ownership
    /// flag is set, and the element's own storage is not freed.
    /// </summary>
    internal static unsafe void DestroyElement(std.DrawTextureParametersAllocator* allocator, SDrawTextureParameters* _Ptr)
    {
        if (*(byte*)_Ptr != 0)
        {
            uint pointer = (uint)*(int*)((byte*)_Ptr + 52);
            if (pointer != 0u)
            {
                ReleaseBuffer((void*)pointer);
                *(int*)((byte*)_Ptr + 52) = 0;
            }
        }
    }
    /// <summary>
    /// The tag argument is ignored. It reads the stored pointer as the other overload does.
    /// </summary>
    internal static unsafe SDrawTextureParameters* GetIteratorTarget(SDrawTextureParameters** _It, std._Unchanged_checked_iterator_base_type_tag baseTypeTag)
    {
        return (SDrawTextureParameters*)*(int*)_It;
    }
    /// <summary>
    /// Copy-constructs each source element into consecutive 56-byte destination slots. It returns
    /// the position just past the last constructed element, or _Dest unchanged for an empty range.
    /// </summary>
    internal static unsafe SDrawTextureParameters* CopyElementsForward(SDrawTextureParameters* _First, SDrawTextureParameters* _Last, SDrawTextureParameters* _Dest, std.forward_iterator_tag iteratorCategory, std._Nonscalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
    {
        if (_First != _Last)
        {
            do
            {
                ConstructElement(_Dest, _First);
                _Dest = (SDrawTextureParameters*)((byte*)_Dest + 56);
                _First = (SDrawTextureParameters*)((byte*)_First + 56);
            } while (_First != _Last);
        }
        return _Dest;
    }
    /// <summary>
    /// Destructor-style cleanup of one element. The owned buffer is released only when the leading
    /// flag byte is nonzero.
    /// </summary>
    internal static unsafe void DestroyParameters(SDrawTextureParameters* _Ptr)
    {
        if (*(byte*)_Ptr != 0)
        {
            uint pointer = (uint)*(int*)((byte*)_Ptr + 52);
            if (pointer != 0u)
            {
                ReleaseBuffer((void*)pointer);
                *(int*)((byte*)_Ptr + 52) = 0;
            }
        }
    }
    /// <summary>
    /// Bit 0 of flags decides whether the element's own memory is deleted after cleanup. The same
    /// address is returned either way.
    /// </summary>
    internal static unsafe void* DeleteParameters(SDrawTextureParameters* parameters, uint flags)
    {
        if (*(byte*)parameters != 0)
        {
            uint pointer = (uint)*(int*)((byte*)parameters + 52);
            if (pointer != 0u)
            {
                ReleaseBuffer((void*)pointer);
                *(int*)((byte*)parameters + 52) = 0;
            }
        }
        if ((flags & 1u) != 0u)
        {
            delete((void*)parameters);
        }
        return parameters;
    }
    /// <summary>
    /// In-place component-wise subtraction. Each difference is taken in double and stored as float,
    /// and the left vector is returned so calls can be chained.
    /// </summary>
    internal static unsafe C3DVector* SubtractFrom(C3DVector* vector, C3DVector* rRHS)
    {
        *(float*)vector = (float)((double)*(float*)vector - (double)*(float*)rRHS);
        *(float*)((ulong)vector + 4UL) = (float)((double)*(float*)((ulong)vector + 4UL) - (double)*(float*)((ulong)rRHS + 4UL));
        *(float*)((ulong)vector + 8UL) = (float)((double)*(float*)((ulong)vector + 8UL) - (double)*(float*)((ulong)rRHS + 8UL));
        return vector;
    }
    /// <summary>
    /// True when the first word of the texture object is nonzero.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasTexture(CTexture* texture)
    {
        return *(int*)texture != 0;
    }
    /// <summary>
    /// Compares the texture's first word against the address of pReference, not against
    /// pReference's contents.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsSameTexture(CTexture* texture, CTexture* pReference)
    {
        return *(int*)texture == (int)pReference;
    }
    /// <summary>
    /// Stores the device pointer in the manager's word at offset 4.
    /// </summary>
    internal static unsafe void SetDevice(CTextureManager* manager, IDirect3DDevice8* lpD3DDevice)
    {
        *(int*)((ulong)manager + 4UL) = (int)lpD3DDevice;
    }
    /// <summary>
    /// Calls InitializeTextureManager only while the byte at offset 12816 is zero. A call with that
    /// byte already set does nothing.
    /// </summary>
    internal static unsafe void EnsureInitialized(CTextureManager* manager)
    {
        if (*(byte*)((ulong)manager + 12816UL) == 0)
        {
            InitializeTextureManager(manager);
        }
    }
    /// <summary>
    /// Destroys the texture, deletes its memory, then zeroes the caller's pointer. A null slot is
    /// skipped.
    /// </summary>
    internal static unsafe void ReleaseTexture(CTexture** rpPointer)
    {
        uint pointer = (uint)*(int*)rpPointer;
        if (pointer != 0u)
        {
            CTexture* texture = (CTexture*)pointer;
            DestroyTexture(texture);
            delete((void*)texture);
            *(int*)rpPointer = 0;
        }
    }
    /// <summary>
    /// Always runs DestroyTexture. Bit 0 of flags additionally frees the object's memory, and the
    /// address is returned either way.
    /// </summary>
    internal static unsafe void* DestroyTexture(CTexture* texture, uint flags)
    {
        DestroyTexture(texture);
        if ((flags & 1u) != 0u)
        {
            delete((void*)texture);
        }
        return texture;
    }
    /// <summary>
    /// Compares the 16 per-stage bytes in order, stopping at the first difference. Bytes past
    /// offset 15 play no part.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool UsedTexturesEqual(SUsedTextures* textures, SUsedTextures* rOther)
    {
        return *(sbyte*)textures == *(sbyte*)rOther && *(sbyte*)((ulong)textures + 1UL) == *(sbyte*)((ulong)rOther + 1UL) && *(sbyte*)((ulong)textures + 2UL) == *(sbyte*)((ulong)rOther + 2UL) && *(sbyte*)((ulong)textures + 3UL) == *(sbyte*)((ulong)rOther + 3UL) && *(sbyte*)((ulong)textures + 4UL) == *(sbyte*)((ulong)rOther + 4UL) && *(sbyte*)((ulong)textures + 5UL) == *(sbyte*)((ulong)rOther + 5UL) && *(sbyte*)((ulong)textures + 6UL) == *(sbyte*)((ulong)rOther + 6UL) && *(sbyte*)((ulong)textures + 7UL) == *(sbyte*)((ulong)rOther + 7UL) && *(sbyte*)((ulong)textures + 8UL) == *(sbyte*)((ulong)rOther + 8UL) && *(sbyte*)((ulong)textures + 9UL) == *(sbyte*)((ulong)rOther + 9UL) && *(sbyte*)((ulong)textures + 10UL) == *(sbyte*)((ulong)rOther + 10UL) && *(sbyte*)((ulong)textures + 11UL) == *(sbyte*)((ulong)rOther + 11UL) && *(sbyte*)((ulong)textures + 12UL) == *(sbyte*)((ulong)rOther + 12UL) && *(sbyte*)((ulong)textures + 13UL) == *(sbyte*)((ulong)rOther + 13UL) && *(sbyte*)((ulong)textures + 14UL) == *(sbyte*)((ulong)rOther + 14UL) && *(sbyte*)((ulong)textures + 15UL) == *(sbyte*)((ulong)rOther + 15UL);
    }
    /// <summary>
    /// Compares the 16 shorts at offsets 8 through 38. The first 8 bytes and the count at offset 40
    /// are not part of the comparison.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool RenderPropertiesEqual(SRenderProperties* properties, SRenderProperties* rOther)
    {
        return *(short*)((ulong)properties + 8UL) == *(short*)((ulong)rOther + 8UL) && *(short*)((ulong)properties + 10UL) == *(short*)((ulong)rOther + 10UL) && *(short*)((ulong)properties + 12UL) == *(short*)((ulong)rOther + 12UL) && *(short*)((ulong)properties + 14UL) == *(short*)((ulong)rOther + 14UL) && *(short*)((ulong)properties + 16UL) == *(short*)((ulong)rOther + 16UL) && *(short*)((ulong)properties + 18UL) == *(short*)((ulong)rOther + 18UL) && *(short*)((ulong)properties + 20UL) == *(short*)((ulong)rOther + 20UL) && *(short*)((ulong)properties + 22UL) == *(short*)((ulong)rOther + 22UL) && *(short*)((ulong)properties + 24UL) == *(short*)((ulong)rOther + 24UL) && *(short*)((ulong)properties + 26UL) == *(short*)((ulong)rOther + 26UL) && *(short*)((ulong)properties + 28UL) == *(short*)((ulong)rOther + 28UL) && *(short*)((ulong)properties + 30UL) == *(short*)((ulong)rOther + 30UL) && *(short*)((ulong)properties + 32UL) == *(short*)((ulong)rOther + 32UL) && *(short*)((ulong)properties + 34UL) == *(short*)((ulong)rOther + 34UL) && *(short*)((ulong)properties + 36UL) == *(short*)((ulong)rOther + 36UL) && *(short*)((ulong)properties + 38UL) == *(short*)((ulong)rOther + 38UL);
    }
    /// <summary>
    /// Packs the indices of the set bytes among the 16 in SUsedTextures into consecutive shorts
    /// starting at offset 8, and stores how many there are at offset 40. For example, with bytes 1
    /// and 5 set the first four slots become 1, 5, 2000, 2000 and the count is 2. Only those first
    /// four slots are preset to 2000. Slots 4 through 15 keep their earlier values unless
    /// overwritten, and RenderPropertiesEqual still compares them.
    /// </summary>
    internal static unsafe SRenderProperties* BuildRenderProperties(SUsedTextures* textures, SRenderProperties* properties)
    {
        ushort count = 0;
        *(short*)((ulong)properties + 8UL) = 2000;
        *(short*)((ulong)properties + 10UL) = 2000;
        *(short*)((ulong)properties + 12UL) = 2000;
        *(short*)((ulong)properties + 14UL) = 2000;
        // Stage 0 can only occupy the first slot, so its value is written directly instead of at
        // an offset computed from count.
        if (*(byte*)textures != 0)
        {
            *(short*)((ulong)properties + 8UL) = 0;
            count = 1;
        }
        if (*(byte*)((ulong)textures + 1UL) != 0)
        {
            *(short*)((ulong)properties + 8UL + count * 2UL) = 1;
            count = (ushort)(count + 1u);
        }
        if (*(byte*)((ulong)textures + 2UL) != 0)
        {
            *(short*)((ulong)properties + 8UL + count * 2UL) = 2;
            count = (ushort)(count + 1u);
        }
        if (*(byte*)((ulong)textures + 3UL) != 0)
        {
            *(short*)((ulong)properties + 8UL + count * 2UL) = 3;
            count = (ushort)(count + 1u);
        }
        if (*(byte*)((ulong)textures + 4UL) != 0)
        {
            *(short*)((ulong)properties + 8UL + count * 2UL) = 4;
            count = (ushort)(count + 1u);
        }
        if (*(byte*)((ulong)textures + 5UL) != 0)
        {
            *(short*)((ulong)properties + 8UL + count * 2UL) = 5;
            count = (ushort)(count + 1u);
        }
        if (*(byte*)((ulong)textures + 6UL) != 0)
        {
            *(short*)((ulong)properties + 8UL + count * 2UL) = 6;
            count = (ushort)(count + 1u);
        }
        if (*(byte*)((ulong)textures + 7UL) != 0)
        {
            *(short*)((ulong)properties + 8UL + count * 2UL) = 7;
            count = (ushort)(count + 1u);
        }
        if (*(byte*)((ulong)textures + 8UL) != 0)
        {
            *(short*)((ulong)properties + 8UL + count * 2UL) = 8;
            count = (ushort)(count + 1u);
        }
        if (*(byte*)((ulong)textures + 9UL) != 0)
        {
            *(short*)((ulong)properties + 8UL + count * 2UL) = 9;
            count = (ushort)(count + 1u);
        }
        if (*(byte*)((ulong)textures + 10UL) != 0)
        {
            *(short*)((ulong)properties + 8UL + count * 2UL) = 10;
            count = (ushort)(count + 1u);
        }
        if (*(byte*)((ulong)textures + 11UL) != 0)
        {
            *(short*)((ulong)properties + 8UL + count * 2UL) = 11;
            count = (ushort)(count + 1u);
        }
        if (*(byte*)((ulong)textures + 12UL) != 0)
        {
            *(short*)((ulong)properties + 8UL + count * 2UL) = 12;
            count = (ushort)(count + 1u);
        }
        if (*(byte*)((ulong)textures + 13UL) != 0)
        {
            *(short*)((ulong)properties + 8UL + count * 2UL) = 13;
            count = (ushort)(count + 1u);
        }
        if (*(byte*)((ulong)textures + 14UL) != 0)
        {
            *(short*)((ulong)properties + 8UL + count * 2UL) = 14;
            count = (ushort)(count + 1u);
        }
        if (*(byte*)((ulong)textures + 15UL) != 0)
        {
            *(short*)((ulong)properties + 8UL + count * 2UL) = 15;
            count = (ushort)(count + 1u);
        }
        *(ushort*)((ulong)properties + 40UL) = count;
        return properties;
    }
    /// <summary>
    /// Release-and-zero pattern for a tile-relation slot.
    /// </summary>
    internal static unsafe void ReleaseTileRelation(STileRelation** rpArray)
    {
        uint pointer = (uint)*(int*)rpArray;
        if (pointer != 0u)
        {
            ReleaseBuffer((void*)pointer);
            *(int*)rpArray = 0;
        }
    }
    /// <summary>
    /// Accepts only positions below the size word at offset 12. With a size of 100, seeking to 99
    /// succeeds but seeking to 100 returns false and changes nothing.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SeekTo(CU3DFile* file, uint NewFilePointer)
    {
        if (NewFilePointer >= (uint)*(int*)((ulong)file + 12UL))
        {
            return false;
        }
        int mode = *(int*)file;
        // In modes 2 and 3 the object wraps a C FILE stream at offset 8, so the stream is
        // repositioned from its start (origin 0). Other modes only update the stored position.
        if (mode == 2 || mode == 3)
        {
            fseek((_iobuf*)(*(int*)((ulong)file + 8UL)), (int)NewFilePointer, 0);
        }
        *(int*)((ulong)file + 20UL) = (int)NewFilePointer;
        return true;
    }
    /// <summary>
    /// Returns the position word kept by SeekTo rather than querying the stream.
    /// </summary>
    internal static unsafe uint GetFilePosition(CU3DFile* file)
    {
        return (uint)*(int*)((ulong)file + 20UL);
    }
    /// <summary>
    /// Does nothing unless the byte at offset 24 is set. For stream modes 2 and 3 the FILE is
    /// closed. Otherwise the memory buffer at offset 4 is released and its pointer zeroed. The
    /// handle word and the offset-24 byte are left unchanged.
    /// </summary>
    internal static unsafe void CloseFile(CU3DFile* file)
    {
        if (*(byte*)((ulong)file + 24UL) != 0)
        {
            int mode = *(int*)file;
            if (mode == 2 || mode == 3)
            {
                fclose((_iobuf*)(*(int*)((ulong)file + 8UL)));
            }
            else
            {
                uint pointer = (uint)*(int*)((ulong)file + 4UL);
                if (pointer != 0u)
                {
                    ReleaseBuffer((void*)pointer);
                    *(int*)((ulong)file + 4UL) = 0;
                }
            }
        }
    }
    /// <summary>
    /// Measures the string by scanning to its terminator, then writes length + 1 bytes so the
    /// terminator is included. An empty string writes a single zero byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool WriteNullTerminated(CU3DFile* file, sbyte* String)
    {
        sbyte* end = String;
        if (*String != 0)
        {
            do
            {
                end += 1;
            } while (*end != 0);
        }
        uint length = (uint)(end - String);
        return WriteU3DFile(file, (void*)String, length + 1u);
    }
    /// <summary>
    /// Returns the address of float number RHS in the constant. No bounds check is made.
    /// </summary>
    internal static unsafe float* GetConstantAt(SShaderConstant* constant, int RHS)
    {
        return (float*)((byte*)constant + RHS * 4);
    }
    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe SUFXTechnique* ToTechnique(SUFXTechnique* technique)
    {
        return technique;
    }
    /// <summary>
    /// Releases the pointer at offset 12 first, then the one at offset 4, zeroing each one that was
    /// non-null.
    /// </summary>
    internal static unsafe void ReleaseUfxResources(CUFXFile* file)
    {
        uint pointer = (uint)*(int*)((ulong)file + 12UL);
        if (pointer != 0u)
        {
            ReleaseBuffer((void*)pointer);
            *(int*)((ulong)file + 12UL) = 0;
        }
        uint pointer2 = (uint)*(int*)((ulong)file + 4UL);
        if (pointer2 != 0u)
        {
            ReleaseBuffer((void*)pointer2);
            *(int*)((ulong)file + 4UL) = 0;
        }
    }
    /// <summary>
    /// Exact string equality between the name pointer stored at offset 16 and String. A prefix in
    /// either direction fails. With name "ab", String "abc" leaves 'c' unmatched and returns false,
    /// while name "abc" with String "ab" returns false when String ends first. A character mismatch
    /// breaks out with a nonzero *String, which also returns false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool MatchesName(CUFXFile* file, sbyte* String)
    {
        sbyte* name = (sbyte*)*(int*)((ulong)file + 16UL);
        sbyte current = *name;
        while (current != 0)
        {
            sbyte other = *String;
            if (other == 0)
            {
                return false;
            }
            if (current != other)
            {
                break;
            }
            String += 1;
            name += 1;
            current = *name;
        }
        return *String == 0;
    }
    /// <summary>
    /// Release-and-zero pattern for a technique slot.
    /// </summary>
    internal static unsafe void ReleaseUfxTechnique(SUFXTechnique** rpArray)
    {
        uint pointer = (uint)*(int*)rpArray;
        if (pointer != 0u)
        {
            ReleaseBuffer((void*)pointer);
            *(int*)rpArray = 0;
        }
    }
    /// <summary>
    /// Placement allocation: the size is ignored and the caller-supplied address is returned.
    /// </summary>
    internal static unsafe void* AllocateAt(uint size, void* _Where)
    {
        return _Where;
    }
    /// <summary>
    /// Placement delete counterpart. It frees nothing.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place)
    {
    }
    /// <summary>
    /// Treats the plane as (a, b, c, d) and the point as p. It computes t = (a·x + b·y + c·z + d) /
    /// (a² + b² + c²) and returns p − t·(a, b, c), so the normal does not need unit length. For
    /// example, plane (0, 0, 1, 0) and point (2, 3, 5) give t = 5 and result (2, 3, 0). A zero
    /// normal divides by zero.
    /// </summary>
    internal static unsafe C3DVector* ProjectPointOntoPlane(CPlane* plane, C3DVector* result, C3DVector* rRHS)
    {
        double normalY = *(float*)((ulong)plane + 4UL);
        double normalX = *(float*)plane;
        double normalZ = *(float*)((ulong)plane + 8UL);
        float distance = (float)(((double)*(float*)rRHS * (double)*(float*)plane + *(float*)((ulong)plane + 12UL) + (double)*(float*)((ulong)rRHS + 4UL) * (double)*(float*)((ulong)plane + 4UL) + (double)*(float*)((ulong)rRHS + 8UL) * (double)*(float*)((ulong)plane + 8UL)) / (normalY * normalY + normalX * normalX + normalZ * normalZ));
        *(float*)result = (float)(*(float*)rRHS - (double)*(float*)plane * (double)distance);
        *(float*)((ulong)result + 4UL) = (float)(*(float*)((ulong)rRHS + 4UL) - (double)distance * (double)*(float*)((ulong)plane + 4UL));
        *(float*)((ulong)result + 8UL) = (float)(*(float*)((ulong)rRHS + 8UL) - (double)*(float*)((ulong)plane + 8UL) * (double)distance);
        return result;
    }
    /// <summary>
    /// Stores the current millisecond count from timeGetTime at offset 43564.
    /// </summary>
    internal static unsafe void RecordFrameTime(CGlobal* global)
    {
        *(int*)((ulong)global + 43564UL) = (int)timeGetTime();
    }
    /// <summary>
    /// Moves the values at 43572 and 43568 into 43580 and 43576, then zeroes the source words. The
    /// copies must come before the clears, or the saved values would be lost.
    /// </summary>
    internal static unsafe void ShiftFrameTimes(CGlobal* global)
    {
        *(int*)((ulong)global + 43580UL) = *(int*)((ulong)global + 43572UL);
        *(int*)((ulong)global + 43576UL) = *(int*)((ulong)global + 43568UL);
        *(int*)((ulong)global + 43572UL) = 0;
        *(int*)((ulong)global + 43568UL) = 0;
    }
    /// <summary>
    /// Indices above 1999 are clamped to 1999, so 2500 writes the same flag as 1999. One visibility
    /// byte per room starts at offset 26.
    /// </summary>
    internal static unsafe void SetRoomVisibility(CCamera* camera, ushort iRoom, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool Visible)
    {
        int room;
        if (1999u < iRoom)
        {
            room = 1999;
        }
        else
        {
            room = iRoom;
        }
        *(bool*)((byte*)camera + room + 26) = Visible;
    }
    internal static unsafe void ResetCamera(CCamera* camera)
    {
    }
    /// <summary>
    /// Calls DestroyTerrain only while the byte at offset 501 is zero.
    /// </summary>
    internal static unsafe void EnsureTerrainLoaded(CTerrain* terrain)
    {
        if (*(byte*)((ulong)terrain + 501UL) == 0)
        {
            DestroyTerrain(terrain);
        }
    }
    /// <summary>
    /// Reads one byte per light source, starting at offset 176. The index is not range-checked.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsLitBy(CObject* obj, ushort iLightSource)
    {
        return *((byte*)obj + iLightSource + 176) != 0;
    }
    /// <summary>
    /// Nonzero byte at offset 378.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsCulled(CObject* obj)
    {
        return *(byte*)((ulong)obj + 378UL) != 0;
    }
    /// <summary>
    /// Hands the handle stored at offset 44 to OpenArchiveFile. Any nonzero result counts as
    /// success.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool LoadFile(CUltimate3D* engine, sbyte* File, sbyte* Password)
    {
        return OpenArchiveFile(*(int*)((ulong)engine + 44UL), File, Password) != 0;
    }
    /// <summary>
    /// A linear search over the 15000 object slots starting at offset 56 for pObject. When no slot
    /// matches, the method returns without change. When one matches, the object is destroyed, its
    /// memory deleted and the slot zeroed. Null input is ignored, which also keeps a null search
    /// from matching empty slots.
    /// </summary>
    internal static unsafe void RemoveObject(CUltimate3D* engine, CObject* pObject)
    {
        if (pObject != null)
        {
            uint i = 0u;
            int* slot = (int*)((ulong)engine + 56UL);
            while (*slot != (int)pObject)
            {
                i = i + 1u;
                slot = slot + 1;
                if (i >= 15000u)
                {
                    return;
                }
            }
            // Recomputes the address of the matched slot from its index. This is the same slot the
            // search stopped on.
            CObject** entry = (CObject**)((byte*)engine + 56 + (int)(i * 4u));
            uint pointer = (uint)*(int*)entry;
            if (pointer != 0u)
            {
                CObject* obj = (CObject*)pointer;
                DestroyObject(obj);
                delete((void*)obj);
                *(int*)entry = 0;
            }
        }
    }
    /// <summary>
    /// Indices above 99 are clamped to 99, and the terrain pointer table starts at offset 60060.
    /// </summary>
    internal static unsafe void RemoveTerrain(CUltimate3D* engine, ushort iTerrain)
    {
        int index;
        if (99u < iTerrain)
        {
            index = 99;
        }
        else
        {
            index = iTerrain;
        }
        uint pointer = (uint)*(int*)((byte*)engine + 60060 + index * 4);
        if (pointer != 0u)
        {
            CTerrain* terrain = (CTerrain*)pointer;
            // DestroyTerrain runs only when the byte at offset 501 is zero, but the terrain's
            // memory is deleted and the slot cleared in either case.
            if (*(byte*)((ulong)terrain + 501UL) == 0)
            {
                DestroyTerrain(terrain);
            }
            delete((void*)terrain);
            *(int*)((byte*)engine + 60060 + index * 4) = 0;
        }
    }
}
