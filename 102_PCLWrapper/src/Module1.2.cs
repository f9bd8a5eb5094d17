/*
 * Static helpers over native memory laid out with 32-bit pointers, reading and writing fixed byte
 * offsets of strings, tree containers and value records. String helpers choose between inline
 * characters and a heap pointer by testing a capacity field at offset 20. Tree helpers treat a
 * container as a head-node pointer at offset 0 and a count at offset 4, and work with 24-byte or
 * 64-byte nodes allocated through gtk and released through gnt. The save/restore methods forward
 * native calls to a managed PDLWrapper.PDLSaveRestoreHandlerEvent, which is reached through a
 * GCHandle stored at offset 16 of the native handle; AllocHandle must fill that slot before
 * SetHandleTarget or GetHandleTarget run. Many members only cast or return their argument, so
 * typed pointers can pass between helpers.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Returns 1 only when the buffer's text and s match byte for byte up to and including a shared
    /// terminating zero, and returns 0 otherwise. Despite the name, a string that is merely a
    /// prefix of the other does not match.
    /// </summary>
    internal static unsafe int MatchPrefixedKey(Disposal.NativeStringBuffer* self, sbyte* s)
    {
        // Starts from the inline case, where the characters sit directly at the start of the
        // object.
        sbyte* text = (sbyte*)self;
        // A capacity of 16 or more at offset 20 means the text lives on the heap, and its address
        // is the first 32-bit word. For example, a capacity of 15 keeps the text inline.
        if (16U <= *(uint*)((long)self + 20))
        {
            text = (sbyte*)*(int*)self;
        }
        // Stores the distance between the two strings, so one cursor can address both. key +
        // offset is the byte at the same index in text.
        long offset = (long)text - (long)s;
        sbyte* key = s;
        while (true)
        {
            sbyte left = *(sbyte*)((long)key + offset);
            sbyte right = *key;
            if (left != right)
            {
                // Any mismatch returns 0, including the case where one string ends first, because
                // its 0 byte is compared against a nonzero byte.
                return 0;
            }
            // The bytes are already known to be equal here, so a zero means both strings ended at
            // the same index.
            if (left == 0)
            {
                return 1;
            }
            key++;
        }
    }
    /// <summary>
    /// Calls kmu and then kmt in that order, passing the same target each time, and returns self so
    /// calls can be chained.
    /// </summary>
    internal static unsafe Disposal.eW* ResetAndCopyTree(Disposal.eW* self, Disposal.eW* other)
    {
        kmu(self);
        kmt(self, other);
        return self;
    }
    /// <summary>
    /// Reads the 16-bit field at offset 10.
    /// </summary>
    internal static unsafe ushort GetFlagsWord(Disposal.Rf* self)
    {
        return *(ushort*)((long)self + 10);
    }
    /// <summary>
    /// Runs iuk on the object. When bit 0 of flags is set, it also frees the object's own 8 bytes.
    /// For example, flags = 1 frees the object and flags = 0 leaves it allocated. In the first case
    /// the returned pointer no longer refers to live memory.
    /// </summary>
    internal static unsafe void* FreeTreeMemory(std.gf* self, uint flags)
    {
        iuk((std.rg*)self);
        if ((flags & 1U) != 0U)
        {
            delete(self, 8U);
        }
        return self;
    }
    internal static unsafe void ReleaseTreeNodes(std.gf* self)
    {
        iuk((std.rg*)self);
    }
    /// <summary>
    /// Iterators compare equal only when the node addresses in their first words match, whatever
    /// else follows those words.
    /// </summary>
    internal static unsafe bool IsNotEqualIterator(std.re* self, std.re* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }
    /// <summary>
    /// A node's value starts 16 bytes past the node address held in the first word.
    /// </summary>
    internal static unsafe std.rf* GetHeaderValueAddress(std.rd* self)
    {
        return (std.rf*)(*(int*)self + 16);
    }
    internal static unsafe std.rd* CopyHeadPointer(std.rg* self, std.rd* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }
    /// <summary>
    /// Clears the head word and the count word first, so the object is in a defined empty state
    /// before ivu receives it. The result of ivu then becomes the head pointer at offset 0.
    /// </summary>
    internal static unsafe std.gf* InitializeTree(std.gf* self)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4) = 0;
        *(int*)self = (int)ivu((std.rk*)self);
        return self;
    }
    internal static unsafe std.rf* IdentityAddress(std.rf* _Val)
    {
        return _Val;
    }
    internal static unsafe bool AreEqualIterators(std.re* self, std.re* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }
    internal static unsafe std.rd* ResetHeadNode(std.rd* self)
    {
        ivq((std.ro*)self);
        return self;
    }
    internal static unsafe std.rf* GetHeaderValueSlot(std.rd* self)
    {
        return (std.rf*)(*(int*)self + 16);
    }
    /// <summary>
    /// Stores only _Pnode. _Plist is not kept, so this handle holds a single pointer.
    /// </summary>
    internal static unsafe std.rd* SetRootPointer(std.rd* self, std.ri* _Pnode, std.rj* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }
    /// <summary>
    /// The element count lives at offset 4, right after the head pointer.
    /// </summary>
    internal static unsafe uint* GetSizeFieldAddress(std.rk* self)
    {
        return (uint*)((long)self + 4);
    }
    internal static unsafe std.ri** CastToNodeHandle(std.rk* self)
    {
        return (std.ri**)self;
    }
    internal static unsafe std.rj* CastToListPointer(std.rk* self)
    {
        return (std.rj*)self;
    }
    internal static unsafe Disposal.ji* CastToOwnerPointer(std.rk* self)
    {
        return (Disposal.ji*)self;
    }
    /// <summary>
    /// Frees the head block as one element with the arguments 24 and 4, the same ones used for
    /// every node. This keeps it paired with the gtk allocation size.
    /// </summary>
    internal static unsafe void FreeHeadBlock(std.rk* self)
    {
        gnt((void*)*(int*)self, 1U, 24U, 4U);
    }
    /// <summary>
    /// Returns the address 16 bytes into _Pnode, which is where the value area starts, read as a
    /// uint. self is not used in the address.
    /// </summary>
    internal static unsafe uint* GetNodeCountField(std.rg* self, std.ri* _Pnode)
    {
        return (uint*)((long)_Pnode + 16);
    }
    internal static unsafe std.ri** GetLeftChildSlot(std.rg* self)
    {
        // Returns the address of the word at offset 4 inside the head node.
        return (std.ri**)(*(int*)self + 4);
    }
    internal static unsafe std.ri** GetRightChildSlot(std.rg* self)
    {
        // Returns the address of the word at offset 8 inside the head node.
        return (std.ri**)(*(int*)self + 8);
    }
    internal static unsafe std.ri** GetRootSlot(std.rg* self)
    {
        // Returns the head node address itself, seen as a slot, so it refers to the head's word at
        // offset 0.
        return (std.ri**)*(int*)self;
    }
    /// <summary>
    /// Frees the nodes reachable from _Rootnode. It recurses into the link at offset 8 and loops
    /// along the link at offset 0, so recursion depth grows only with chains of offset-8 links. A
    /// nonzero byte at offset 13 marks a node that stops the walk and is not freed.
    /// </summary>
    internal static unsafe void DestroySubtree(std.rg* self, std.ri* _Rootnode)
    {
        std.ri* node = _Rootnode;
        while (*(sbyte*)((long)node + 13) == 0)
        {
            DestroySubtree(self, (std.ri*)*(int*)((long)node + 8));
            // The next link is read before gnt releases the node, because the node's memory cannot
            // be read after it is freed.
            std.ri* next = (std.ri*)*(int*)node;
            gnt(node, 1U, 24U, 4U);
            node = next;
        }
    }
    /// <summary>
    /// Stores the node address returned by iwl into result and hands back result for chaining.
    /// </summary>
    internal static unsafe std.rd* FindLowerBoundInto(std.rg* self, std.rd* result, uint* _Keyval)
    {
        *(int*)result = (int)iwl(self, _Keyval);
        return result;
    }
    /// <summary>
    /// Follows the same sequence as InitializeTree: zero both words, then make the ivu result the
    /// head.
    /// </summary>
    internal static unsafe std.rg* InitializeMapFromArg(std.rg* self, Disposal.ji* _Parg)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4) = 0;
        *(int*)self = (int)ivu((std.rk*)self);
        return self;
    }
    /// <summary>
    /// Compares the two 32-bit values as unsigned. A right value stored as -1 counts as 4294967295,
    /// so 5 against it gives true.
    /// </summary>
    internal static unsafe bool IsLessByKey(Disposal.ji* self, uint* _Left, uint* _Right)
    {
        return ((*(uint*)_Left < (uint)(*(int*)_Right)) ? 1 : 0) != 0;
    }
    internal static unsafe std.rm* CastToMapRoot(std.rl* self)
    {
        return (std.rm*)self;
    }
    internal static unsafe Disposal.ji* CastToArgPointer(std.rl* self)
    {
        return (Disposal.ji*)self;
    }
    internal static unsafe std.rj* CastToListFromMap(std.rm* self)
    {
        return (std.rj*)self;
    }
    internal static unsafe std.re* ResetIterator(std.re* self)
    {
        ivq((std.ro*)self);
        return self;
    }
    internal static unsafe std.rf* GetIteratorValueSlot(std.re* self)
    {
        return (std.rf*)(*(int*)self + 16);
    }
    internal static unsafe std.re* SetIteratorNode(std.re* self, std.ri* _Pnode, std.rj* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }
    internal static unsafe std.ri** CastToNodeSlot(std.rk* self)
    {
        return (std.ri**)self;
    }
    internal static unsafe std.rn* CastToAllocator(std.rk* self)
    {
        return (std.rn*)self;
    }
    /// <summary>
    /// Releases one 24-byte node. The same gnt arguments appear in every single-node free in this
    /// group.
    /// </summary>
    internal static unsafe void FreeNode(std.rk* self, std.ri* _Pnode)
    {
        gnt(_Pnode, 1U, 24U, 4U);
    }
    internal static unsafe std.rk* InitializeWithAlloc(std.rk* self, Disposal.ji* _Parg)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4) = 0;
        *(int*)self = (int)ivu(self);
        return self;
    }
    internal static unsafe uint* GetValueAsCount(std.rg* self, std.rf* _Val)
    {
        return (uint*)_Val;
    }
    internal static unsafe std.rn* CastToAllocatorFromMap(std.rm* self)
    {
        return (std.rn*)self;
    }
    internal static unsafe std.ro* SetNodeHead(std.ro* self, std.ri* _Pnode, std.rj* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }
    internal static unsafe std.rj* CastToListHandle(std.rk* self)
    {
        return (std.rj*)self;
    }
    /// <summary>
    /// Overwrites the head word with a new ivu result. Nothing here frees the previous head block.
    /// </summary>
    internal static unsafe void ResetRootToSentinel(std.rk* self)
    {
        *(int*)self = (int)ivu(self);
    }
    internal static unsafe std.rm* CastToMapHandle(std.rl* self)
    {
        return (std.rm*)self;
    }
    internal static unsafe std.rj* CastToListFromHandle(std.rm* self)
    {
        return (std.rj*)self;
    }
    /// <summary>
    /// Uses the same 24 and 4 arguments that FreeNodes passes to gnt, so allocation and release
    /// stay matched.
    /// </summary>
    internal static unsafe std.ri* AllocateNodes(std.rn* self, uint _Count)
    {
        return (std.ri*)gtk(_Count, 24U, 4U);
    }
    internal static unsafe void FreeNodes(std.rn* self, std.ri* _Ptr, uint _Count)
    {
        gnt(_Ptr, _Count, 24U, 4U);
    }
    /// <summary>
    /// Reinterprets _Where as std.re. Both types are read here only through their first 32-bit
    /// word.
    /// </summary>
    internal static unsafe std.rd* InsertAtIterator(std.rg* self, std.rd* result, std.rd _Where)
    {
        std.re iterator = *(std.re*)&_Where;
        ivo(self, result, iterator);
        return result;
    }
    /// <summary>
    /// Fills an 8-byte pair: the first word is copied from _Val1, and the second is the pointer
    /// value read from _Val2.
    /// </summary>
    internal static unsafe std.rp* SetPairValues(std.rp* self, uint* _Val1, void** _Val2)
    {
        *(int*)self = *(int*)_Val1;
        *(int*)((long)self + 4) = *(int*)_Val2;
        return self;
    }
    /// <summary>
    /// ixe builds a node from the pair. ixf then receives the node, the address of the node's value
    /// 16 bytes in, and false, and writes the outcome into result.
    /// </summary>
    internal static unsafe std.rq* InsertPairValue(std.gf* self, std.rq* result, std.rp* _Val)
    {
        std.ri* node = ixe((std.rk*)self, _Val);
        ixf((std.rg*)self, result, false, (std.rf*)((long)node + 16), node);
        return result;
    }
    internal static unsafe std.rj* IdentityListPointer(std.rj* _Val)
    {
        return _Val;
    }
    internal static unsafe void** IdentityVoidPointer(void** _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.rf* IdentityValueAddress(std.rf* _Val)
    {
        return _Val;
    }
    internal static unsafe void NoOpDeallocateValue(std.rn* allocator, std.rf* _Ptr)
    {
    }
    internal static unsafe void FreeSingleNode(std.rn* _Al, std.ri* _Ptr)
    {
        gnt(_Ptr, 1U, 24U, 4U);
    }
    /// <summary>
    /// Only clears the two words. Unlike InitializeTree, it never calls ivu, so the head stays
    /// zero.
    /// </summary>
    internal static unsafe std.rl* InitializeMapFromRange(std.rl* self, Disposal.R5 tag, Disposal.ji* _Val1, Disposal.Rh* range)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4) = 0;
        return self;
    }
    internal static unsafe uint* CastValueToCount(std.rf* _Val)
    {
        return (uint*)_Val;
    }
    internal static unsafe std.ri** IdentityNodeSlot(std.ri** _Val)
    {
        return _Val;
    }
    internal static unsafe void CopyNodeSlot(std.rn* allocator, std.ri** _Ptr, std.ri** source)
    {
        *(int*)_Ptr = *(int*)source;
    }
    /// <summary>
    /// Both bytes are read before either write, so the swap does not lose a value.
    /// </summary>
    internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right)
    {
        sbyte b = *_Left;
        sbyte b2 = *_Right;
        *_Left = b2;
        *_Right = b;
    }
    /// <summary>
    /// Releases _Count contiguous 24-byte nodes with one gnt call.
    /// </summary>
    internal static unsafe void FreeNodeRange(std.rn* allocator, std.ri* _Ptr, uint _Count)
    {
        gnt(_Ptr, _Count, 24U, 4U);
    }
    /// <summary>
    /// Performs the same unsigned 32-bit comparison as IsLessByKey.
    /// </summary>
    internal static unsafe bool IsLessByCount(std.rg* self, uint* _Left, uint* _Right)
    {
        return ((*(uint*)_Left < (uint)(*(int*)_Right)) ? 1 : 0) != 0;
    }
    internal static unsafe Disposal.ji* CastToIteratorHandle(std.rk* self)
    {
        return (Disposal.ji*)self;
    }
    internal static unsafe Disposal.ji* CastToIteratorFromMap(std.rl* self)
    {
        return (Disposal.ji*)self;
    }
    internal static unsafe uint* IdentityCountPointer(uint* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.rp* IdentityPairPointer(std.rp* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.rq* InsertPairFromNode(std.rg* self, std.rq* result, std.rp* pair)
    {
        std.ri* node = ixe((std.rk*)self, pair);
        ixf(self, result, false, (std.rf*)((long)node + 16), node);
        return result;
    }
    internal static unsafe void NoOpDeallocateNodeSlot(std.rn* allocator, std.ri** _Ptr)
    {
    }
    internal static unsafe Disposal.ji* IdentityArgPointer(Disposal.ji* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Disposal.Rh* IdentityRangePointer(Disposal.Rh* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.rm* InitializeListFromRange(std.rm* self, Disposal.Rh range)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4) = 0;
        return self;
    }
    internal static unsafe std.ri** IdentityNodeSlotRef(std.ri** _Arg)
    {
        return _Arg;
    }
    internal static unsafe sbyte* IdentityBytePointer(sbyte* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Sets the head pointer and the count to zero and allocates nothing.
    /// </summary>
    internal static unsafe std.rj* ClearListHead(std.rj* self)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4) = 0;
        return self;
    }
    internal static unsafe std.rn* IdentityAllocator(std.rn* self)
    {
        return self;
    }
    internal static unsafe std.rd* ResetHeadAndReturn(std.rd* self)
    {
        ixl((std.ro*)self);
        return self;
    }
    internal static unsafe void FreeNodeHandle(std.rk* self, std.ri* _Pnode)
    {
        gnt(_Pnode, 1U, 24U, 4U);
    }
    internal static unsafe void FreeNewNode(std.rg* self, std.ri* _Newnode)
    {
        gnt(_Newnode, 1U, 24U, 4U);
    }
    internal static unsafe std.re* ResetIteratorAndReturn(std.re* self)
    {
        ixl((std.ro*)self);
        return self;
    }
    /// <summary>
    /// Copies the two 32-bit words of the pair into the value slot, matching the layout written by
    /// SetPairValues.
    /// </summary>
    internal static unsafe void CopyPairToValue(std.rn* allocator, std.rf* _Ptr, std.rp* pair)
    {
        *(int*)_Ptr = *(int*)pair;
        *(int*)((long)_Ptr + 4) = *(int*)((long)pair + 4);
    }
    internal static unsafe std.rf* IdentityValueSlot(std.rf* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Returns a fixed limit: 178956970 × 24 = 4294967280, the largest multiple of 24 not above
    /// uint.MaxValue.
    /// </summary>
    internal static unsafe uint GetMaxNodeCount(std.rg* self)
    {
        return 178956970U;
    }
    internal static unsafe uint GetMaxAllocCount(std.rn* _Al)
    {
        return 178956970U;
    }
    internal static unsafe std.rn* CastToAllocatorHandle(std.rk* self)
    {
        return (std.rn*)self;
    }
    internal static unsafe std.rn* CastToAllocatorFromList(std.rm* self)
    {
        return (std.rn*)self;
    }
    internal static unsafe std.rf* CopyPairToValueSlot(std.rf* self, std.rp* _Right)
    {
        *(int*)self = *(int*)_Right;
        *(int*)((long)self + 4) = *(int*)((long)_Right + 4);
        return self;
    }
    internal static unsafe std.ri* IdentityNodeWithHint(std.rg* self, std.ri* _Node, std.rf* value)
    {
        return _Node;
    }
    internal static unsafe std.rd* IdentityHeadPointer(std.rd* _Arg)
    {
        return _Arg;
    }
    internal static unsafe bool* IdentityBoolPointer(bool* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.rd* IdentityIteratorPointer(std.rd* _Arg)
    {
        return _Arg;
    }
    internal static unsafe uint* IdentityCountAddress(uint* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Passes both strings to krb and returns its pointer unchanged.
    /// </summary>
    internal static unsafe sbyte* FindSubstring(sbyte* _String, sbyte* _SubString)
    {
        return krb(_String, _SubString);
    }
    /// <summary>
    /// Calls the Win32 GetCurrentDirectoryW. nBufferLength counts characters, not bytes. The result
    /// is the number of characters written, or the required size when the buffer is too small, or 0
    /// on failure.
    /// </summary>
    internal static unsafe uint GetCurrentDirectory(uint nBufferLength, char* lpBuffer)
    {
        return GetCurrentDirectoryW(nBufferLength, lpBuffer);
    }
    internal static unsafe void ReleaseWrapperBuffer(std.rw* self)
    {
        izg((std.ru*)self);
    }
    /// <summary>
    /// Looks for the literal marker and parses the two characters right after it as hexadecimal.
    /// For example, "...&lt;localAddress&gt;1A..." returns 0x1A, which is 26.
    /// </summary>
    internal static byte GetToolAddress(string deviceInfo)
    {
        string text = "<localAddress>";
        int num = deviceInfo.IndexOf(text);
        // The value 249 is returned unchanged when the marker is missing.
        byte result = (byte)249;
        if (num > -1)
        {
            num += text.Length;
            // Substring throws ArgumentOutOfRangeException when fewer than two characters follow
            // the marker. byte.Parse throws FormatException when those characters are not hex
            // digits.
            result = byte.Parse(deviceInfo.Substring(num, 2), NumberStyles.HexNumber);
        }
        return result;
    }
    /// <summary>
    /// This is the wide-character version of the inline test. Below capacity 8, up to 7 chars plus
    /// a terminator fit in the 16 inline bytes ahead of the size field at offset 16.
    /// </summary>
    internal static unsafe char* GetStringBuffer(std.a* self)
    {
        char* buffer = (char*)self;
        if (8U <= *(uint*)((long)self + 20))
        {
            buffer = (char*)*(int*)self;
        }
        return buffer;
    }
    internal static unsafe void NoOpReleaseBase(std.bt* self)
    {
    }
    internal static unsafe void NoOpReleaseBaseExt(std.bx* self)
    {
    }
    internal static unsafe void NoOpReleaseString(std.ck* self)
    {
    }
    internal static unsafe std.sa* IdentityStringAllocator(std.sa* self, std.sa* _Al)
    {
        return self;
    }
    internal static unsafe std.sa* CastToStringAllocator(std.sc* self)
    {
        return (std.sa*)self;
    }
    internal static unsafe void FreeStringBlock(std.sc* self)
    {
        gnt((void*)*(int*)self, 1U, 64U, 4U);
    }
    internal static unsafe void NoOpReleaseBxty(std.ck._Bxty* self)
    {
    }
    internal static unsafe char* GetStringCharBuffer(std.ck* self)
    {
        char* buffer = (char*)self;
        if (8U <= *(uint*)((long)self + 20))
        {
            buffer = (char*)*(int*)self;
        }
        return buffer;
    }
    internal static unsafe std.ck* CastToStringHandle(std.bt* self)
    {
        return (std.ck*)self;
    }
    /// <summary>
    /// Returns the string to an empty inline state. It frees a heap buffer of capacity + 1 two-byte
    /// chars, where the +1 covers the terminator. It then sets size to 0, capacity to 7 and the
    /// first char to 0. For example, capacity 15 frees 16 chars.
    /// </summary>
    internal static unsafe void ResetStringBuffer(std.a* self)
    {
        uint capacity = *(uint*)((long)self + 20);
        if (8U <= capacity)
        {
            gnt((void*)*(int*)self, capacity + 1U, 2U, 2U);
        }
        *(int*)((long)self + 16) = 0;
        *(int*)((long)self + 20) = 7;
        *(short*)self = 0;
    }
    internal static unsafe std.sk* CastToStringPairHandle(std.sj* self)
    {
        return (std.sk*)self;
    }
    internal static unsafe std.sa* CastToStringAllocatorFromPair(std.sk* self)
    {
        return (std.sa*)self;
    }
    internal static unsafe std.sl** CastToStringNodeSlot(std.sc* self)
    {
        return (std.sl**)self;
    }
    internal static unsafe void FreeStringNode(std.sc* self, std.sl* _Pnode)
    {
        gnt(_Pnode, 1U, 64U, 4U);
    }
    internal static unsafe std.sm* CopyStringHead(std.ru* self, std.sm* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }
    internal static unsafe std.ck* CastToStringFromBx(std.bx* self)
    {
        return (std.ck*)self;
    }
    /// <summary>
    /// Returns true when capacity is 8 or more, the case in which GetStringCharBuffer reads a heap
    /// pointer. It returns false when the characters are stored inline.
    /// </summary>
    internal static unsafe bool IsStringInline(std.ck* self)
    {
        bool result;
        if (8U <= *(uint*)((long)self + 20))
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }
    internal static unsafe std.ck* CastToStringFromBt(std.bt* self)
    {
        return (std.ck*)self;
    }
    internal static unsafe Disposal.Nh* CastToCharHandle(std.bt* self)
    {
        return (Disposal.Nh*)self;
    }
    internal static unsafe void NoOpReleaseCharBase(std.bt* self)
    {
    }
    internal static unsafe void FreeCharBlock(Disposal.Nh* self, char* _Ptr, uint _Count)
    {
        gnt(_Ptr, _Count, 2U, 2U);
    }
    internal static unsafe void SwapCharValues(char* _Left, char* _Right)
    {
        *(ushort*)_Left = *(ushort*)_Right;
    }
    /// <summary>
    /// Handles compare by the node address in their first word only.
    /// </summary>
    internal static unsafe bool AreNotEqualStrings(std.rt* self, std.rt* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }
    internal static unsafe bool AreEqualStrings(std.rt* self, std.rt* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }
    /// <summary>
    /// Stores just the node address, as with the tree handles. _Plist is not kept.
    /// </summary>
    internal static unsafe std.sm* SetStringNodePointer(std.sm* self, std.sl* _Pnode, std.sn* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }
    internal static unsafe std.sn* CastToStringListHandle(std.sc* self)
    {
        return (std.sn*)self;
    }
    internal static unsafe std.sa* CastToStringAllocatorFromNode(std.sc* self)
    {
        return (std.sa*)self;
    }
    /// <summary>
    /// Returns the head node address that is held in the first word.
    /// </summary>
    internal static unsafe std.sl** GetStringNodeSlot(std.ru* self)
    {
        return (std.sl**)*(int*)self;
    }
    internal static unsafe std.ck* CastToStringFromBxHandle(std.bx* self)
    {
        return (std.ck*)self;
    }
    internal static unsafe Disposal.Nh* CastToCharHandleFromBx(std.bx* self)
    {
        return (Disposal.Nh*)self;
    }
    internal static unsafe std.sk* CastToStringPairFromSj(std.sj* self)
    {
        return (std.sk*)self;
    }
    internal static unsafe std.sn* CastToStringListFromPair(std.sk* self)
    {
        return (std.sn*)self;
    }
    internal static unsafe std.sa* CastToStringAllocatorFromPair2(std.sk* self)
    {
        return (std.sa*)self;
    }
    internal static unsafe std.rt* ResetStringHandle(std.rt* self)
    {
        jax((std.sq*)self);
        return self;
    }
    internal static unsafe std.rt* SetStringHandleNode(std.rt* self, std.sl* _Pnode, std.sn* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }
    internal static unsafe uint* GetStringSizeField(std.sc* self)
    {
        return (uint*)((long)self + 4);
    }
    internal static unsafe std.sl** CastToStringNodeSlotRef(std.sc* self)
    {
        return (std.sl**)self;
    }
    internal static unsafe std.sl** GetStringLeftSlot(std.ru* self)
    {
        return (std.sl**)(*(int*)self + 4);
    }
    internal static unsafe std.sl** GetStringRightSlot(std.ru* self)
    {
        return (std.sl**)(*(int*)self + 8);
    }
    internal static unsafe std.sq* SetStringQueueNode(std.sq* self, std.sl* _Pnode, std.sn* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }
    internal static unsafe std.sn* CastToStringListFromSc(std.sc* self)
    {
        return (std.sn*)self;
    }
    internal static unsafe std.sn* CastToStringListFromSk(std.sk* self)
    {
        return (std.sn*)self;
    }
    internal static void NoOpStaticInitialize()
    {
    }
    internal static unsafe char* IdentityCharPointer(char* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe char** IdentityCharSlot(char** _Val)
    {
        return _Val;
    }
    internal static unsafe void NoOpDeallocateCharSlot(Disposal.Nh* allocator, char** _Ptr)
    {
    }
    /// <summary>
    /// String-map nodes are 64 bytes. Each allocation and free in this group passes 64 and 4 to gtk
    /// or gnt.
    /// </summary>
    internal static unsafe void FreeStringNodeBlock(std.sa* _Al, std.sl* _Ptr)
    {
        gnt(_Ptr, 1U, 64U, 4U);
    }
    internal static unsafe std.sn* IdentityStringListPointer(std.sn* _Val)
    {
        return _Val;
    }
    internal static unsafe std.st* IdentityStringPointer(std.st* _Val)
    {
        return _Val;
    }
    internal static unsafe void FreeStringNodeRange(std.sa* allocator, std.sl* _Ptr, uint _Count)
    {
        gnt(_Ptr, _Count, 64U, 4U);
    }
    internal static unsafe Disposal.FG* IdentityFgPointer(std.ru* self, Disposal.FG* handle)
    {
        return handle;
    }
    internal static unsafe Disposal.FG* CastToFgHandle(std.sc* self)
    {
        return (Disposal.FG*)self;
    }
    internal static unsafe Disposal.FG* CastToFgFromPair(std.sj* self)
    {
        return (Disposal.FG*)self;
    }
    internal static unsafe std.sa* IdentityStringAllocatorRef(std.sa* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Uses the same empty-then-head sequence as InitializeTree, with jcb providing the head.
    /// </summary>
    internal static unsafe std.sc* InitializeStringMap(std.sc* self, Disposal.FG* _Parg, std.sa* _Al)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4) = 0;
        *(int*)self = (int)jcb(self);
        return self;
    }
    internal static unsafe std.sl** IdentityStringNodeSlot(std.sl** _Val)
    {
        return _Val;
    }
    internal static unsafe void NoOpDeallocateStringSlot(std.sa* allocator, std.sl** _Ptr)
    {
    }
    internal static unsafe void ResetStringMapRoot(std.sc* self)
    {
        *(int*)self = (int)jcb(self);
    }
    /// <summary>
    /// Reads the element count stored at offset 4.
    /// </summary>
    internal static unsafe uint GetStringCountField(std.ru* self)
    {
        return *(uint*)((long)self + 4);
    }
    internal static unsafe uint* GetStringCountAddress(std.sc* self)
    {
        return (uint*)((long)self + 4);
    }
    internal static unsafe std.sl* AllocateStringNodes(std.sa* self, uint _Count)
    {
        return (std.sl*)gtk(_Count, 64U, 4U);
    }
    internal static unsafe void FreeStringNodes(std.sa* self, std.sl* _Ptr, uint _Count)
    {
        gnt(_Ptr, _Count, 64U, 4U);
    }
    internal static unsafe std.sj* InitializeStringPairFromRange(std.sj* self, Disposal.R5 tag, Disposal.FG* _Val1, Disposal.R5* range, std.sa* allocator)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4) = 0;
        return self;
    }
    internal static unsafe void CopyStringNodeSlot(std.sa* allocator, std.sl** _Ptr, std.sl** source)
    {
        *(int*)_Ptr = *(int*)source;
    }
    internal static unsafe Disposal.FG* IdentityFgHandle(Disposal.FG* _Arg)
    {
        return _Arg;
    }
    internal static unsafe Disposal.R5* IdentityRangeHandle(Disposal.R5* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.sk* InitializeStringListFromRange(std.sk* self, Disposal.R5 tag, std.sa* _Val1)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4) = 0;
        return self;
    }
    /// <summary>
    /// Only self and _Val reach jcn. The result is returned as the new node.
    /// </summary>
    internal static unsafe std.sl* CopyStringFromTag(std.ru* self, std.st* _Val, std.ru._Copy_tag copyTag, std.j moveTag)
    {
        return (std.sl*)jcn((std.sc*)self, _Val);
    }
    internal static unsafe std.sl** IdentityStringNodeRef(std.sl** _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.sn* ClearStringListHead(std.sn* self)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4) = 0;
        return self;
    }
    internal static unsafe void FreeStringListNode(std.sc* self, std.sl* _Pnode)
    {
        gnt(_Pnode, 1U, 64U, 4U);
    }
    internal static unsafe std.st* IdentityStringHandle(std.st* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// If jcs throws, constructed stays false, so the finally block calls delete with the same
    /// address twice. The exception still propagates to the caller.
    /// </summary>
    internal static unsafe void ConstructStringWithCleanup(std.sa* _Al, std.st* _Ptr, std.st* source)
    {
        std.st* ptr = _Ptr;
        bool constructed = false;
        try
        {
            jcs(_Ptr, source);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// The managed handler's GCHandle value sits at offset 16 of the native handle. Every
    /// save/restore forwarder below reads it from there.
    /// </summary>
    internal static unsafe void SetSaveRestoreHandler(Disposal.SaveRestoreHandle* self, PDLWrapper.PDLSaveRestoreHandlerEvent saveRestoreHandlerEvent)
    {
        SetHandleTarget((HandleHolder*)((long)self + 16), saveRestoreHandlerEvent);
    }
    internal static unsafe void ClearSavedData(Disposal.SaveRestoreHandle* self)
    {
        GetHandleTarget((HandleHolder*)((long)self + 16)).Z();
    }
    internal static unsafe void StoreSavedData(Disposal.SaveRestoreHandle* self, Disposal.e0* savedData, uint dataLength)
    {
        // Converts the native buffer and its length through PCLWrapper.Utils.convert, then passes
        // the converted data and the length to the handler.
        GetHandleTarget((HandleHolder*)((long)self + 16)).U(PCLWrapper.Utils.convert(savedData, dataLength), dataLength);
    }
    internal static unsafe byte HasSavedData(Disposal.SaveRestoreHandle* self)
    {
        // Turns the handler's bool into 1 or 0 for native callers.
        return GetHandleTarget((HandleHolder*)((long)self + 16)).E() ? (byte)1 : (byte)0;
    }
    internal static unsafe void ResetSavedState(Disposal.SaveRestoreHandle* self)
    {
        GetHandleTarget((HandleHolder*)((long)self + 16)).o();
    }
    internal static unsafe void RestoreSavedData(Disposal.SaveRestoreHandle* self, Disposal.e6* restoredData, uint dataLength)
    {
        GetHandleTarget((HandleHolder*)((long)self + 16)).e(PCLWrapper.Utils.convert(restoredData, dataLength), dataLength);
    }
    /// <summary>
    /// Rebuilds the GCHandle from the 32-bit slot and casts its Target. A zero slot makes the
    /// conversion throw InvalidOperationException. A handle with no target returns null, so the
    /// forwarders above would throw when they call through it.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe PDLWrapper.PDLSaveRestoreHandlerEvent GetHandleTarget(HandleHolder* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle gchandle = (GCHandle)intPtr;
        return (PDLWrapper.PDLSaveRestoreHandlerEvent)gchandle.Target;
    }
    /// <summary>
    /// Replaces the target of a handle that must already exist, as created by AllocHandle. It does
    /// not allocate.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe HandleHolder* SetHandleTarget(HandleHolder* self, PDLWrapper.PDLSaveRestoreHandlerEvent t)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle gchandle = (GCHandle)intPtr;
        gchandle.Target = t;
        return self;
    }
    /// <summary>
    /// Frees the handle and then zeroes the slot, so a later GetHandleTarget fails on the zero
    /// value rather than reaching a freed handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandle(HandleHolder* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle gchandle = (GCHandle)intPtr;
        gchandle.Free();
        *(int*)self = 0;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeHandleRef(HandleHolderRef* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)self);
        GCHandle gchandle = (GCHandle)intPtr;
        gchandle.Free();
        *(int*)self = 0;
    }
    /// <summary>
    /// Allocates a Normal GCHandle with no target and stores its value in the first 32-bit word.
    /// The handler is attached later with SetHandleTarget. Until it is freed, the handle keeps its
    /// target from being collected.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe HandleHolder* AllocHandle(HandleHolder* self)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe HandleHolderRef* AllocHandleRef(HandleHolderRef* self)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)intPtr.ToPointer();
        return self;
    }
    /// <summary>
    /// The accessors from here on each read one typed field at a fixed offset from the start of the
    /// structure they receive.
    /// </summary>
    internal static unsafe Disposal.FY GetStatusFromHeader(Disposal.fq* self)
    {
        return (Disposal.FY)(*(int*)((long)self + 68));
    }
    internal static unsafe uint GetCountFromHeader(Disposal.fq* self)
    {
        return *(uint*)((long)self + 72);
    }
    internal static unsafe Disposal.uc GetKindFromBlock(Disposal.jj* self)
    {
        return (Disposal.uc)(*(int*)((long)self + 64));
    }
    internal static unsafe ushort GetUInt16At8(Disposal.Rf* self)
    {
        return *(ushort*)((long)self + 8);
    }
    internal static unsafe uint GetUInt32At8(Disposal.Re* self)
    {
        return *(uint*)((long)self + 8);
    }
    internal static unsafe Disposal.RU GetRUFromRE(Disposal.RE* self)
    {
        return (Disposal.RU)(*(int*)((long)self + 8));
    }
    internal static unsafe double GetDoubleAt8(Disposal.Rx* self)
    {
        return *(double*)((long)self + 8);
    }
    internal static unsafe double GetDoubleAt16(Disposal.Rx* self)
    {
        return *(double*)((long)self + 16);
    }
    internal static unsafe ushort GetUInt16At8Ey(Disposal.ey* self)
    {
        return *(ushort*)((long)self + 8);
    }
    /// <summary>
    /// Returns an address, not a value: the nested string buffer begins 28 bytes into the
    /// structure.
    /// </summary>
    internal static unsafe Disposal.NativeStringBuffer* GetNestedAt28(Disposal.ey* self)
    {
        return (Disposal.NativeStringBuffer*)((long)self + 28);
    }
    internal static unsafe float GetFloatAt8(Disposal.Rd* self)
    {
        return *(float*)((long)self + 8);
    }
    internal static unsafe float GetFloatAt12(Disposal.Rd* self)
    {
        return *(float*)((long)self + 12);
    }
    internal static unsafe long GetInt64At8(Disposal.RN* self)
    {
        return *(long*)((long)self + 8);
    }
    internal static unsafe long GetInt64At16(Disposal.RN* self)
    {
        return *(long*)((long)self + 16);
    }
    internal static unsafe int GetInt32At8(Disposal.ez* self)
    {
        return *(int*)((long)self + 8);
    }
    internal static unsafe int GetInt32At12(Disposal.ez* self)
    {
        return *(int*)((long)self + 12);
    }
    internal static unsafe ushort GetUInt16At8E7(Disposal.NativeStringValueDescription* self)
    {
        return *(ushort*)((long)self + 8);
    }
    internal static unsafe ushort GetUInt16At10E7(Disposal.NativeStringValueDescription* self)
    {
        return *(ushort*)((long)self + 10);
    }
    internal static unsafe ulong GetUInt64At8(Disposal.RF* self)
    {
        return (ulong)(*(long*)((long)self + 8));
    }
    internal static unsafe ulong GetUInt64At16(Disposal.RF* self)
    {
        return (ulong)(*(long*)((long)self + 16));
    }
    internal static unsafe uint GetUInt32At8Rg(Disposal.NativeUnsignedIntegerDescription* self)
    {
        return *(uint*)((long)self + 8);
    }
    internal static unsafe uint GetUInt32At12Rg(Disposal.NativeUnsignedIntegerDescription* self)
    {
        return *(uint*)((long)self + 12);
    }
    internal static unsafe double GetDoubleAt48(Disposal.Rx* self)
    {
        return *(double*)((long)self + 48);
    }
    internal static unsafe byte GetByteAt56(Disposal.Rx* self)
    {
        return *(byte*)((long)self + 56);
    }
    internal static unsafe double GetDoubleAt64(Disposal.Rx* self)
    {
        return *(double*)((long)self + 64);
    }
    internal static unsafe double GetDoubleAt40(Disposal.Rd* self)
    {
        return *(double*)((long)self + 40);
    }
    internal static unsafe byte GetByteAt44Ez(Disposal.ez* self)
    {
        return *(byte*)((long)self + 44);
    }
    internal static unsafe byte GetByteAt52RN(Disposal.RN* self)
    {
        return *(byte*)((long)self + 52);
    }
    internal static unsafe byte GetByteAt44Rg(Disposal.NativeUnsignedIntegerDescription* self)
    {
        return *(byte*)((long)self + 44);
    }
    internal static unsafe byte GetByteAt52RF(Disposal.RF* self)
    {
        return *(byte*)((long)self + 52);
    }
    /// <summary>
    /// Converts the char count to a byte count by shifting, because each char is 2 bytes; for
    /// example, 5 chars gives 10 bytes. Because _N is a uint, counts of 0x80000000 and above wrap.
    /// </summary>
    internal static unsafe char* wmemmove(char* _S1, char* _S2, uint _N)
    {
        return (char*)memmove(_S1, _S2, _N << 1);
    }
    /// <summary>
    /// When _N is 0, it writes nothing. In every case it returns the original start pointer, not
    /// the end.
    /// </summary>
    internal static unsafe char* wmemset(char* _S, [MarshalAs(UnmanagedType.U2)] char _C, uint _N)
    {
        char* ptr = _S;
        if (0U < _N)
        {
            do
            {
                *ptr = _C;
                ptr++;
                _N -= 1U;
            }
            while (_N > 0U);
        }
        return _S;
    }
    internal static unsafe Disposal.e6* DestroyE6Value(Disposal.e6* self)
    {
        gqf((std.b*)self);
        return self;
    }
    /// <summary>
    /// hxj copies the leading std.b part. The three 32-bit words at offsets 24, 28 and 32 are then
    /// copied directly, so these offsets must follow that part's layout.
    /// </summary>
    internal static unsafe Disposal.e6* CopyAssignE6Value(Disposal.e6* self, Disposal.e6* other)
    {
        hxj((std.b*)self, (std.b*)other);
        *(int*)((long)self + 24) = *(int*)((long)other + 24);
        *(int*)((long)self + 28) = *(int*)((long)other + 28);
        *(int*)((long)self + 32) = *(int*)((long)other + 32);
        return self;
    }
    /// <summary>
    /// Runs gqf on the std.b part and returns self.
    /// </summary>
    internal static unsafe Disposal.e0* DestroyE0Value(Disposal.e0* self)
    {
        gqf((std.b*)self);
        return self;
    }
}
