/*
 * Static helpers that work on native memory through raw pointers at fixed byte offsets, with every
 * pointer held as a 4-byte word. They keep growable arrays of 24-byte string buffers and of
 * 64-byte tree nodes as a triple of words at offsets 0, 4 and 8: the first element, the end of the
 * elements in use, and the end of the storage. Other helpers copy strings, read typed fields from
 * value nodes, decode bytes of a received PDU, and keep GCHandle slots that tie native structures
 * to managed objects such as MessageHub and response handlers. CAN frame bytes flow from
 * DeliverCanFrame into a managed List and on to MessageHub. A triple must be zeroed by one of the
 * InitEmpty helpers before it is allocated into, and a handle slot must be allocated before it is
 * retargeted or read, and freed once.
 */
using Disposal;
using OSWrapper;
using PCLWrapper;
using std;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// Picks the new capacity for the 24-byte element array: the current capacity plus half of it,
	/// or _Newsize if that is larger. For example, a capacity of 10 gives 15, and a request of 20
	/// wins over 15. Near the size cap it returns _Newsize unchanged.
	/// </summary>
	internal unsafe static uint GrowCapacity(NativeHandle* c, uint _Newsize)
	{
		// Current capacity in elements: the word at offset 8 minus the word at offset 0, divided
		// by the 24-byte element size.
		uint num = (uint)((*(int*)((IntPtr)c + 8) - *(int*)c) / 24);
		uint result;
		uint num2 = num >> 1;
		// Written as a subtraction so the sum num + num/2 is never formed when it would pass the
		// 178956970 cap.
		if (num > 178956970U - num2)
		{
			result = _Newsize;
		}
		else
		{
			uint num3 = num2 + num;
			uint num4;
			// A request larger than the 1.5x growth is used as it is, so a single grow always
			// covers _Newsize.
			if (num3 >= _Newsize)
			{
				num4 = num3;
			}
			else
			{
				num4 = _Newsize;
			}
			result = num4;
		}
		return result;
	}

	/// <summary>
	/// Moves the range [_First, _Last) to _Dest, passing the container itself as the allocator
	/// argument of MoveRange.
	/// </summary>
	internal unsafe static void MoveElements(NativeHandle* c, NativeStringBuffer* _First, NativeStringBuffer* _Last, NativeStringBuffer* _Dest)
	{
		MoveRange(_First, _Last, _Dest, (VectorAllocator*)c);
	}

	internal unsafe static bool HasElements(NativeHandle* c)
	{
		// True when the end-of-use word at offset 4 differs from the end-of-storage word at offset
		// 8.
		return *(int*)((IntPtr)c + 8) != *(int*)((IntPtr)c + 4);
	}

	internal unsafe static uint MaxSize(NativeHandle* c)
	{
		// 178956970 times 24 is 4294967280, the largest 24-byte element count whose byte total
		// still fits in 32 bits; GrowCapacity checks against the same value.
		return 178956970U;
	}

	internal unsafe static NativeStringBuffer* AllocateElements(VectorAllocator* c, uint _Count)
	{
		// Allocates _Count elements of 24 bytes with 4-byte alignment; the allocator argument is
		// not used.
		return (NativeStringBuffer*)AllocateArray(_Count, 24U, 4U);
	}

	internal unsafe static void DeallocateElements(VectorAllocator* c, NativeStringBuffer* _Ptr, uint _Count)
	{
		DeallocateArray(_Ptr, _Count, 24U, 4U);
	}

	internal unsafe static VectorAllocator* GetAllocator(VectorAllocatorHolder* c)
	{
		return (VectorAllocator*)c;
	}

	internal unsafe static VectorAllocator* GetAllocatorAlt(VectorAllocatorHolder* c)
	{
		return (VectorAllocator*)c;
	}

	internal unsafe static uint MaxAllocatorSize(VectorAllocator* A_0)
	{
		return 178956970U;
	}

	internal unsafe static NativeStringBuffer** GetFirstPointerSlot(VectorHeader* c)
	{
		// Returns the address of the word at offset 8, the word that GrowCapacity and Count read
		// as the end of storage.
		return (NativeStringBuffer**)((IntPtr)c + 8);
	}

	internal unsafe static NativeStringBuffer** GetFirstPointerSlotAlt(VectorHeader* c)
	{
		return (NativeStringBuffer**)((IntPtr)c + 8);
	}

	internal unsafe static ContainerBase* AsBaseHandle(VectorHeader* c)
	{
		return (ContainerBase*)c;
	}

	internal unsafe static ContainerBase* AsBaseHandleAlt(VectorHeader* c)
	{
		return (ContainerBase*)c;
	}

	internal unsafe static void NoOpRelease(VectorHeader* c)
	{
	}

	internal unsafe static void MoveElementsTagged(NativeHandle* c, NativeStringBuffer* _First, NativeStringBuffer* _Last, NativeStringBuffer* _Dest, TagType __unnamed003)
	{
		MoveRange(_First, _Last, _Dest, (VectorAllocator*)c);
	}

	internal unsafe static uint Count(NativeHandle* c)
	{
		// Same formula as the capacity in GrowCapacity: (word at offset 8 minus word at offset 0)
		// / 24.
		return (uint)((*(int*)((IntPtr)c + 8) - *(int*)c) / 24);
	}

	internal unsafe static ContainerBase* AsBaseHandleQ(VectorAllocatorHolder* c)
	{
		return (ContainerBase*)c;
	}

	internal unsafe static ContainerBase* AsBaseHandleQAlt(VectorAllocatorHolder* c)
	{
		return (ContainerBase*)c;
	}

	internal unsafe static NativeStringBuffer* ForwardPointer(NativeStringBuffer* _Arg)
	{
		return _Arg;
	}

	internal unsafe static NativeStringBuffer* ForwardPointerAlt(NativeStringBuffer* _Arg)
	{
		return _Arg;
	}

	internal unsafe static NativeStringBuffer* ForwardPointerThird(NativeStringBuffer* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// The allocator argument is ignored; zeroing all three words leaves a triple for which Count
	/// is 0 and HasElements is false.
	/// </summary>
	internal unsafe static VectorHeader* InitEmpty(VectorHeader* c, VectorAllocator* _Al)
	{
		*(int*)c = 0;
		*(int*)((IntPtr)c + 4) = 0;
		*(int*)((IntPtr)c + 8) = 0;
		return c;
	}

	internal unsafe static NativeStringBuffer* MoveElementsReturn(NativeHandle* c, NativeStringBuffer* _First, NativeStringBuffer* _Last, NativeStringBuffer* _Dest)
	{
		return MoveRange(_First, _Last, _Dest, (VectorAllocator*)c);
	}

	internal unsafe static VectorAllocatorHolder* InitEmptyQ(VectorAllocatorHolder* c, AllocatorTag A_0)
	{
		*(int*)c = 0;
		*(int*)((IntPtr)c + 4) = 0;
		*(int*)((IntPtr)c + 8) = 0;
		return c;
	}

	internal unsafe static ContainerBase* InitEmptyR(ContainerBase* c)
	{
		*(int*)c = 0;
		*(int*)((IntPtr)c + 4) = 0;
		*(int*)((IntPtr)c + 8) = 0;
		return c;
	}

	internal unsafe static void NoOpRange(NativeHandle* c, NativeStringBuffer* A_0, NativeStringBuffer* A_1)
	{
	}

	internal unsafe static VectorAllocator* GetAllocatorRef(VectorAllocator* c)
	{
		return c;
	}

	internal unsafe static VectorAllocator* ForwardAllocator(VectorAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static VectorAllocatorHolder* InitWithValue(VectorAllocatorHolder* c, AllocTag __unnamed000, VectorAllocator* _Val1)
	{
		*(int*)c = 0;
		*(int*)((IntPtr)c + 4) = 0;
		*(int*)((IntPtr)c + 8) = 0;
		return c;
	}

	internal unsafe static NativeStringBuffer* ForwardSource(NativeStringBuffer* _Src)
	{
		return _Src;
	}

	internal unsafe static Proxy* ReturnThis(Proxy* c, NodeInfo* A_0)
	{
		return c;
	}

	/// <summary>
	/// Writes the pointer as a 32-bit word, matching the 4-byte pointer slots used throughout.
	/// </summary>
	internal unsafe static NativeStringBuffer** StorePointer(NativeStringBuffer** _Dest, NativeStringBuffer* _Src)
	{
		*(int*)_Dest = (int)_Src;
		return _Dest;
	}

	internal unsafe static NativeStringBuffer* ForwardPointerFourth(NativeStringBuffer* _Arg)
	{
		return _Arg;
	}

	[SpecialName]
	internal unsafe static BufferRef* CopyAssign(BufferRef* c, BufferRef* A_0)
	{
		// Copy assignment is handed to AssignBuffer, and the target is returned so calls can be
		// chained.
		AssignBuffer((NodeBuffer*)c, (NodeBuffer*)A_0);
		return c;
	}

	/// <summary>
	/// Copies rxPduLength bytes from the native PDU into a new managed list and passes it with
	/// clientID to MessageHub.DispatchCanMessage. The timestamp and the listener pointer are not
	/// used.
	/// </summary>
	internal unsafe static void DeliverCanFrame(CANMessageListener* c, sbyte clientID, uint tmStampMsec, byte* pxRxPdu, ushort rxPduLength)
	{
		List<byte> list;
		ushort num;
		list = new List<byte>();
		num = 0;
		// With a length of 0 the loop is skipped and an empty list is still dispatched.
		if (num < rxPduLength)
		{
			do
			{
				list.Add(*(byte*)((IntPtr)pxRxPdu + num));
				num += 1;
			}
			while (num < rxPduLength);
		}
		// The list is freshly built for each frame, so the receiver does not share it with any
		// later frame.
		MessageHub.DispatchCanMessage(clientID, list);
	}

	internal unsafe static byte WaitResult(CANMessageListener* c, uint waitTime)
	{
		SignalResult signalResult;
		bool flag;
		// Waits on the signal stored at offset 8 of the listener. A return of 0 from WaitSignal
		// maps to 1 and anything else maps to 0.
		flag = WaitSignal((Signal*)((IntPtr)c + 8), (int)waitTime) == 0;
		signalResult = (SignalResult)(flag ? 1 : 0);
		return (byte)signalResult;
	}

	internal unsafe static void ReleaseBuffer(NodeBuffer* c)
	{
		ClearElements(c);
	}

	internal unsafe static NodeAllocator* ReturnAllocator(NodeAllocator* c, NodeAllocator* _Al)
	{
		return c;
	}

	/// <summary>
	/// The map header stores its node pointers at offsets 0, 4 and 8; this and the Alt variant give
	/// the address of the one at offset 4.
	/// </summary>
	internal unsafe static TreeNode** GetNodeSlot(MapHeader* c)
	{
		return (TreeNode**)((IntPtr)c + 4);
	}

	internal unsafe static TreeNode** GetNodeSlotAlt(MapHeader* c)
	{
		return (TreeNode**)((IntPtr)c + 4);
	}

	internal unsafe static TreeNode** GetHeadSlot(MapHeader* c)
	{
		return (TreeNode**)c;
	}

	internal unsafe static TreeNode** GetHeadSlotAlt(MapHeader* c)
	{
		return (TreeNode**)c;
	}

	internal unsafe static NodeAllocator* AsAllocator(MapHeader* c)
	{
		return (NodeAllocator*)c;
	}

	/// <summary>
	/// Destroys every 64-byte node from the first word up to the end-of-use word, frees the storage
	/// counted up to the end-of-storage word, then zeroes the triple so later calls see an empty
	/// buffer.
	/// </summary>
	internal unsafe static void ClearElements(NodeBuffer* c)
	{
		TreeNode* ptr;
		uint num = (uint)(*(int*)c);
		// A null first word means nothing was ever allocated, so there is nothing to destroy or
		// free.
		if (num != 0)
		{
			TreeNode* ptr2 = (TreeNode*)(*(int*)((IntPtr)c + 4));
			ptr = (TreeNode*)num;
			if (ptr != ptr2)
			{
				do
				{
					// Nodes are destroyed in address order with a fixed 64-byte stride; an empty
					// range (first equals end of use) skips the loop.
					DestroyTreeNode(ptr);
					ptr = (TreeNode*)((IntPtr)ptr + 64);
				}
				while (ptr != ptr2);
			}
			num = (uint)(*(int*)c);
			// The element count for freeing is (end of storage minus first) >> 6. For example, 192
			// bytes of storage gives 3 nodes, matching what TryAllocateBuffer allocated.
			DeallocateArray((void*)num, (uint)(((uint)(*(int*)((IntPtr)c + 8)) - num) >> 6), 64U, 4U);
			*(int*)c = 0;
			*(int*)((IntPtr)c + 4) = 0;
			*(int*)((IntPtr)c + 8) = 0;
		}
	}

	/// <summary>
	/// Zeroes the triple first so the buffer is empty on every path. A capacity of 0 allocates
	/// nothing and returns false; otherwise it allocates and returns true.
	/// </summary>
	internal unsafe static bool TryAllocateBuffer(NodeBuffer* c, uint _Newcapacity)
	{
		*(int*)c = 0;
		*(int*)((IntPtr)c + 4) = 0;
		*(int*)((IntPtr)c + 8) = 0;
		int result;
		if (_Newcapacity == 0)
		{
			result = 0;
		}
		else
		{
			// Counts above 67108863 raise a length error before any allocation; 67108863 times 64
			// is 4294967232, which still fits in 32 bits.
			if (_Newcapacity > 67108863U)
			{
				ThrowLengthError();
			}
			// After allocation, the first and end-of-use words both equal the block address, and
			// the end-of-storage word is address + n*64. For n = 3 at address P these are P, P and
			// P+192.
			void* ptr = AllocateArray(_Newcapacity, 64U, 4U);
			*(int*)c = (int)ptr;
			*(int*)((IntPtr)c + 4) = (int)ptr;
			*(int*)((IntPtr)c + 8) = (int)((int)_Newcapacity * 64 + (int)ptr);
			result = 1;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Counts nodes in use, from the end-of-use word; BufferSize below uses the end-of-storage word
	/// and so gives the capacity.
	/// </summary>
	internal unsafe static uint ElementCount(NodeBuffer* c)
	{
		return (uint)((*(int*)((IntPtr)c + 4) - (int)(*(int*)c)) >> 6);
	}

	internal unsafe static NodeAllocator* AsAllocatorW(MapAllocatorHolder* c)
	{
		return (NodeAllocator*)c;
	}

	internal unsafe static TreeNode** GetSentinelSlot(MapHeader* c)
	{
		return (TreeNode**)((IntPtr)c + 8);
	}

	internal unsafe static SetHeader* AsNodeBase(MapHeader* c)
	{
		return (SetHeader*)c;
	}

	internal unsafe static SetHeader* AsNodeBaseAlt(MapHeader* c)
	{
		return (SetHeader*)c;
	}

	internal unsafe static NodeAllocator* AsAllocatorAlt(MapHeader* c)
	{
		return (NodeAllocator*)c;
	}

	internal unsafe static void NoOpInit(MapHeader* c)
	{
	}

	/// <summary>
	/// Destroys each 64-byte node in the half-open range [_First, _Last) without freeing the
	/// memory; equal pointers do nothing.
	/// </summary>
	internal unsafe static void DestroyRange(NodeBuffer* c, TreeNode* _First, TreeNode* _Last)
	{
		TreeNode* ptr = _First;
		if (ptr != _Last)
		{
			do
			{
				DestroyTreeNode(ptr);
				ptr = (TreeNode*)((IntPtr)ptr + 64);
			}
			while (ptr != _Last);
		}
	}

	internal unsafe static uint BufferSize(NodeBuffer* c)
	{
		return (uint)((*(int*)((IntPtr)c + 8) - *(int*)c) >> 6);
	}

	internal unsafe static uint MaxBufferSize(NodeBuffer* c)
	{
		// Same cap as the length check in TryAllocateBuffer and MaxNodeCount.
		return 67108863U;
	}

	internal unsafe static TreeNode* AllocateNodes(NodeAllocator* c, uint _Count)
	{
		return (TreeNode*)AllocateArray(_Count, 64U, 4U);
	}

	internal unsafe static void DeallocateNodes(NodeAllocator* c, TreeNode* _Ptr, uint _Count)
	{
		DeallocateArray(_Ptr, _Count, 64U, 4U);
	}

	internal unsafe static SetHeader* AsNodeBaseW(MapAllocatorHolder* c)
	{
		return (SetHeader*)c;
	}

	internal unsafe static SetHeader* AsNodeBaseWAlt(MapAllocatorHolder* c)
	{
		return (SetHeader*)c;
	}

	internal unsafe static NodeAllocator* AsAllocatorWAlt(MapAllocatorHolder* c)
	{
		return (NodeAllocator*)c;
	}

	internal unsafe static uint MaxNodeCount(NodeAllocator* A_0)
	{
		return 67108863U;
	}

	internal unsafe static TreeNode** GetSentinelSlotAlt(MapHeader* c)
	{
		return (TreeNode**)((IntPtr)c + 8);
	}

	internal unsafe static MapHeader* InitEmptyMap(MapHeader* c, NodeAllocator* _Al)
	{
		*(int*)c = 0;
		*(int*)((IntPtr)c + 4) = 0;
		*(int*)((IntPtr)c + 8) = 0;
		return c;
	}

	internal unsafe static TreeNode* MoveNodes(NodeBuffer* c, TreeNode* _First, TreeNode* _Last, TreeNode* _Dest)
	{
		return MoveNodeRange(_First, _Last, _Dest, (NodeAllocator*)c);
	}

	internal unsafe static void DestroyNodeRange(TreeNode* _First, TreeNode* _Last, NodeAllocator* _Al)
	{
		TreeNode* ptr = _First;
		if (ptr != _Last)
		{
			do
			{
				DestroyTreeNode(ptr);
				ptr = (TreeNode*)((IntPtr)ptr + 64);
			}
			while (ptr != _Last);
		}
	}

	internal unsafe static NodeAllocator* ForwardAllocatorNode(NodeAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static MapAllocatorHolder* InitWithValueMap(MapAllocatorHolder* c, AllocTag __unnamed000, NodeAllocator* _Val1)
	{
		*(int*)c = 0;
		*(int*)((IntPtr)c + 4) = 0;
		*(int*)((IntPtr)c + 8) = 0;
		return c;
	}

	internal unsafe static void DestroyNodeRangeTagged(TreeNode* _First, TreeNode* _Last, NodeAllocator* _Al, TagType __unnamed003)
	{
		if (_First != _Last)
		{
			do
			{
				DestroyTreeNode(_First);
				_First = (TreeNode*)((IntPtr)_First + 64);
			}
			while (_First != _Last);
		}
	}

	internal unsafe static SetHeader* InitEmptySet(SetHeader* c)
	{
		*(int*)c = 0;
		*(int*)((IntPtr)c + 4) = 0;
		*(int*)((IntPtr)c + 8) = 0;
		return c;
	}

	internal unsafe static TreeNode* ForwardNode(TreeNode* _Src)
	{
		return _Src;
	}

	internal unsafe static TreeNode* ForwardNodeAlt(TreeNode* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static TreeNode** StoreNode(TreeNode** _Dest, TreeNode* _Src)
	{
		*(int*)_Dest = (int)_Src;
		return _Dest;
	}

	internal unsafe static void DestroyNode(NodeAllocator* __unnamed000, TreeNode* _Ptr)
	{
		DestroyTreeNode(_Ptr);
	}

	/// <summary>
	/// Destroys the node and, only when bit 0 of A_0 is set, also frees its 64 bytes; the pointer
	/// is returned either way.
	/// </summary>
	internal unsafe static void* DeleteNode(TreeNode* c, uint A_0)
	{
		DestroyTreeNode(c);
		if ((A_0 & 1) != 0)
		{
			delete(c, 64U);
		}
		return c;
	}

	/// <summary>
	/// Copy-constructs the node value at _Ptr from c. If the copy throws, the finally block runs
	/// the cleanup delete on _Ptr.
	/// </summary>
	internal unsafe static void ConstructNodeGuarded(NodeAllocator* __unnamed000, TreeNode* _Ptr, TreeNode* c)
	{
		TreeNode* ptr = _Ptr;
		bool flag = false;
		try
		{
			CopyNodeValue((TreeNode.TreeNodeValue*)_Ptr, (TreeNode.TreeNodeValue*)c);
			// The flag is set only after the copy finishes, so the cleanup runs solely when an
			// exception leaves the try block.
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	[SpecialName]
	internal unsafe static TreeNode* CopyAssignNode(TreeNode* c, TreeNode* A_0)
	{
		CopyNodeValue((TreeNode.TreeNodeValue*)c, (TreeNode.TreeNodeValue*)A_0);
		return c;
	}

	internal unsafe static TreeNode* ForwardNodeThird(TreeNode* _Arg)
	{
		return _Arg;
	}

	internal unsafe static byte ReadFlagByte(FlagReader* c)
	{
		return *(byte*)((IntPtr)c + 4);
	}

	/// <summary>
	/// The raw byte at offset 4 is converted by PCLWrapper.Utils.ConvertBoolean rather than
	/// compared to zero here.
	/// </summary>
	internal unsafe static bool ReadBoolean(Variant* c)
	{
		return PCLWrapper.Utils.ConvertBoolean(*(byte*)((IntPtr)c + 4));
	}

	internal unsafe static Value UnimplementedValue(Variant* c)
	{
		// Every call throws, so callers must not ask this kind of value for a Value.
		throw new Exception("Method is not implemented");
	}

	internal unsafe static ByteSource* GetFirstHandle(RefHolder* c)
	{
		// Reads a stored 32-bit pointer from offset 32; the second handle is at 36, and in
		// RefHolder2 the two are at 20 and 24.
		return (ByteSource*)(*(int*)((IntPtr)c + 32));
	}

	internal unsafe static Base* GetSecondHandle(RefHolder* c)
	{
		return (Base*)(*(int*)((IntPtr)c + 36));
	}

	internal unsafe static ByteSource* GetFirstHandleGv(RefHolder2* c)
	{
		return (ByteSource*)(*(int*)((IntPtr)c + 20));
	}

	internal unsafe static Base* GetSecondHandleGv(RefHolder2* c)
	{
		return (Base*)(*(int*)((IntPtr)c + 24));
	}

	internal unsafe static ushort ReadUInt16Field(UInt16Node* c)
	{
		// The checked readers call EnsureNotDisposed before reading the field, so a disposed node
		// fails there rather than returning stale data.
		EnsureNotDisposed((Base*)c);
		return *(ushort*)((IntPtr)c + 12);
	}

	internal unsafe static byte* GetDataPointer(ByteSource* c)
	{
		EnsureNotDisposed((Base*)c);
		return (byte*)(*(int*)((IntPtr)c + 8));
	}

	internal unsafe static uint GetDataLength(ByteSource* c)
	{
		EnsureNotDisposed((Base*)c);
		return (uint)(*(int*)((IntPtr)c + 12));
	}

	internal unsafe static ValueKind GetValueKindNine(ByteSource* c)
	{
		return ValueKind.ByteArray;
	}

	internal unsafe static byte ReadByteField(ByteNode* c)
	{
		EnsureNotDisposed((Base*)c);
		return *(byte*)((IntPtr)c + 8);
	}

	internal unsafe static ValueKind GetValueKindEight(ByteNode* c)
	{
		return ValueKind.Byte;
	}

	internal unsafe static NativeStringBuffer* ResetStringBuffer(NativeStringBuffer* c)
	{
		TidyString((StringRep*)c);
		return c;
	}

	internal unsafe static EnumValue GetEnumValue(EnumNode* c)
	{
		return (EnumValue)(*(int*)((IntPtr)c + 32));
	}

	internal unsafe static ValueKind GetValueKindSeven(EnumNode* c)
	{
		return ValueKind.Enumeration;
	}

	internal unsafe static void AppendStringTo(EnumNode* c, NativeStringBuffer* sb)
	{
		AppendString(sb, (NativeStringBuffer*)((IntPtr)c + 8));
	}

	internal unsafe static double ReadDoubleField(DoubleNode* c)
	{
		EnsureNotDisposed((Base*)c);
		return *(double*)((IntPtr)c + 8);
	}

	internal unsafe static double ReadDoubleAltOffset(DoubleNode* c)
	{
		// Reads offset 16 with no disposed check, unlike ReadDoubleField, which checks and reads
		// offset 8.
		return *(double*)((IntPtr)c + 16);
	}

	internal unsafe static ValueKind GetValueKindFive(DoubleNode* c)
	{
		return ValueKind.Double;
	}

	internal unsafe static ValueKind GetValueKindSix(Int32Node* c)
	{
		return ValueKind.Int32;
	}

	internal unsafe static int ReadInt32Field(Int32Node* c)
	{
		EnsureNotDisposed((Base*)c);
		return *(int*)((IntPtr)c + 8);
	}

	internal unsafe static float ReadSingleField(SingleNode* c)
	{
		EnsureNotDisposed((Base*)c);
		return *(float*)((IntPtr)c + 8);
	}

	internal unsafe static float ReadSingleAltOffset(SingleNode* c)
	{
		return *(float*)((IntPtr)c + 12);
	}

	internal unsafe static ValueKind GetValueKindFour(SingleNode* c)
	{
		return ValueKind.Single;
	}

	internal unsafe static int ReadInt32FieldK(Int32NodeK* c)
	{
		EnsureNotDisposed((Base*)c);
		return *(int*)((IntPtr)c + 8);
	}

	internal unsafe static ValueKind GetValueKindFourteen(Int64Node* c)
	{
		return ValueKind.Int64;
	}

	internal unsafe static long ReadInt64Field(Int64Node* c)
	{
		EnsureNotDisposed((Base*)c);
		return *(long*)((IntPtr)c + 8);
	}

	internal unsafe static ValueKind GetValueKindOne(OneNode* c)
	{
		return ValueKind.String;
	}

	internal unsafe static void AppendStringToN(OneNode* c, NativeStringBuffer* sb)
	{
		AppendString(sb, (NativeStringBuffer*)((IntPtr)c + 8));
	}

	internal unsafe static NativeStringBuffer* CopyAssignString(NativeStringBuffer* c, NativeStringBuffer* A_0)
	{
		CopyFromString((StringRep*)c, (StringRep*)A_0);
		return c;
	}

	/// <summary>
	/// Copies the right-hand string into c; self-assignment is skipped so the source is not
	/// overwritten while it is being read.
	/// </summary>
	internal unsafe static StringRep* CopyFromString(StringRep* c, StringRep* _Right)
	{
		if (c != _Right)
		{
			sbyte* ptr = (sbyte*)_Right;
			int num;
			// The capacity word is at offset 20. Below 16 the characters sit inline at offset 0;
			// from 16 up, offset 0 holds a pointer to them. So a capacity of 15 reads inline, and
			// 31 follows the pointer.
			if (16U > (uint)(*(int*)((IntPtr)_Right + 20)))
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			if ((byte)num != 0)
			{
				ptr = (sbyte*)(*(int*)_Right);
			}
			// Copies exactly the length held at offset 16, so the source needs no terminator for
			// the count.
			AssignChars(c, ptr, (uint)(*(int*)((IntPtr)_Right + 16)));
		}
		return c;
	}

	internal unsafe static void NoOpDestroyAlloc(AllocatorBase* c, AllocatorPair* _Al)
	{
	}

	internal unsafe static StringRep* ForwardString(StringRep* _Val)
	{
		return _Val;
	}

	internal unsafe static void NoOpSwap(AllocatorPair* _Left, AllocatorPair* _Right)
	{
	}

	internal unsafe static void NoOpSwapTagged(AllocatorPair* A_0, AllocatorPair* A_1, TagType A_2)
	{
	}

	internal unsafe static int ReadInt32FieldMJ(Int32NodeMJ* c)
	{
		EnsureNotDisposed((Base*)c);
		return *(int*)((IntPtr)c + 8);
	}

	internal unsafe static ValueKind GetValueKindThree(ThreeNode* c)
	{
		return ValueKind.UInt32;
	}

	internal unsafe static uint ReadUInt32Field(ThreeNode* c)
	{
		EnsureNotDisposed((Base*)c);
		return (uint)(*(int*)((IntPtr)c + 8));
	}

	internal unsafe static ValueKind GetValueKindFifteen(UInt64Node* c)
	{
		return ValueKind.UInt64;
	}

	internal unsafe static ulong ReadUInt64Field(UInt64Node* c)
	{
		EnsureNotDisposed((Base*)c);
		return (ulong)(*(long*)((IntPtr)c + 8));
	}

	internal unsafe static NativeStringBuffer* GetFirstStringSlot(ValueBlock* c)
	{
		return (NativeStringBuffer*)((IntPtr)c + 8);
	}

	internal unsafe static NativeStringBuffer* GetSecondSlot32(ValueBlock* c)
	{
		return (NativeStringBuffer*)((IntPtr)c + 32);
	}

	internal unsafe static NativeStringBuffer* GetThirdSlot56(ValueBlock* c)
	{
		return (NativeStringBuffer*)((IntPtr)c + 56);
	}

	internal unsafe static NativeStringBuffer* GetFourthSlot80(ValueBlock* c)
	{
		return (NativeStringBuffer*)((IntPtr)c + 80);
	}

	internal unsafe static ushort ReadUInt16At4(ValueBlock* c)
	{
		return *(ushort*)((IntPtr)c + 4);
	}

	internal unsafe static int ReadByteAt104(ValueBlock* c)
	{
		return (byte)(*(byte*)((IntPtr)c + 104));
	}

	internal unsafe static uint ReadUInt32At64(UInt32Block* c)
	{
		return (uint)(*(int*)((IntPtr)c + 64));
	}

	internal unsafe static EnumA GetEnumAt64(EnumBlock* c)
	{
		return (EnumA)(*(int*)((IntPtr)c + 64));
	}

	internal unsafe static void DestroyEnumBlock(EnumBlock* c)
	{
		DestroyUInt32Block((UInt32Block*)c);
	}

	internal unsafe static double ReadDoubleAt144(ValueRecord* c)
	{
		return *(double*)((IntPtr)c + 144);
	}

	internal unsafe static EnumB GetEnumAt188(ValueRecord* c)
	{
		return (EnumB)(*(int*)((IntPtr)c + 188));
	}

	internal unsafe static ushort ReadUInt16At152(ValueRecord* c)
	{
		return *(ushort*)((IntPtr)c + 152);
	}

	internal unsafe static short ReadInt16At154(ValueRecord* c)
	{
		return *(short*)((IntPtr)c + 154);
	}

	internal unsafe static short ReadInt16At180(ValueRecord* c)
	{
		return *(short*)((IntPtr)c + 180);
	}

	internal unsafe static uint ReadUInt32At184(ValueRecord* c)
	{
		return (uint)(*(int*)((IntPtr)c + 184));
	}

	internal unsafe static byte ReadByteAt192(ValueRecord* c)
	{
		return *(byte*)((IntPtr)c + 192);
	}

	internal unsafe static void OnEventNotified(EventSink* c, sbyte clientID, EventType eventType)
	{
	}

	internal unsafe static void OnPduNotified(EventSink* c, sbyte clientID, uint tmStampMsec, byte* pxRxPdu, ushort rxPduLength)
	{
	}

	/// <summary>
	/// The PDU accessors below read bytes 0 through 5, all within this six-byte header length.
	/// </summary>
	internal static byte GetFixedHeaderLength()
	{
		return 6;
	}

	/// <summary>
	/// Builds a 24-bit little-endian value from bytes 0 to 2; bytes 01 02 03 give 0x030201.
	/// </summary>
	internal unsafe static uint ReadPduIdentifier(byte* rxPdu)
	{
		return ((uint)(*(byte*)((IntPtr)rxPdu + 2)) << 8 | *(byte*)((IntPtr)rxPdu + 1)) << 8 | *rxPdu;
	}

	internal unsafe static byte ReadPduFlagsA(byte* rxPdu)
	{
		return *(byte*)((IntPtr)rxPdu + 4);
	}

	internal unsafe static byte ReadPduFlagsB(byte* rxPdu)
	{
		return *(byte*)((IntPtr)rxPdu + 5);
	}

	internal unsafe static void OnEcmIdEvent(ECMIdListener* c, sbyte clientID, EventType eventType)
	{
	}

	internal unsafe static byte WaitEcmId(ECMIdListener* c, uint waitTime)
	{
		return (byte)((WaitSignal((Signal*)((IntPtr)c + 8), (int)waitTime) == 0) ? 1 : 0);
	}

	/// <summary>
	/// The slot holds a GCHandle as a 32-bit word; casting the target throws if it holds something
	/// other than a MessageHub.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static MessageHub ResolveHandleTarget(HandleRef* c)
	{
		return (MessageHub)((GCHandle)new IntPtr(*(int*)c)).Target;
	}

	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static HandleRef* SetHandleTarget(HandleRef* c, MessageHub t)
	{
		// Retargets the existing handle without allocating a new one, so the slot must already
		// hold a handle from AllocHandleEmpty.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)c);
		handle.Target = t;
		return c;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot, so a later read of the slot sees no handle value.
	/// </summary>
	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeHandle(HandleRef* c)
	{
		((GCHandle)new IntPtr(*(int*)c)).Free();
		*(int*)c = 0;
	}

	[SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static HandleRef* AllocHandleEmpty(HandleRef* c)
	{
		// Allocates a handle with a null target up front; SetHandleTarget fills it in later.
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)c = (int)value;
		return c;
	}

	/// <summary>
	/// Hands the pointer to the caller and zeroes the slot, so the caller now owns the memory.
	/// </summary>
	internal unsafe static sbyte* ReleaseOwnedString(OwnedString* c)
	{
		sbyte* result = (sbyte*)(*(int*)c);
		*(int*)c = 0;
		return result;
	}

	internal unsafe static sbyte* GetOwnedString(OwnedString* c)
	{
		return (sbyte*)(*(int*)c);
	}

	internal unsafe static void FreeOwnedString(OwnedString* c)
	{
		// Frees the memory but leaves the slot holding the same pointer.
		FreeNative((void*)(*(int*)c));
	}

	internal unsafe static OwnedString* AllocOwnedString(OwnedString* c, uint _size)
	{
		*(int*)c = (int)AllocNative(_size);
		return c;
	}

	/// <summary>
	/// Destroys the object and frees its 4 bytes only when bit 0 of A_0 is set. The other Delete
	/// helpers follow the same pattern with their own sizes (8, 4, 228, 60 and 4).
	/// </summary>
	internal unsafe static void* DeleteObject(SizedObject* c, uint A_0)
	{
		DestroySizedObject(c);
		if ((A_0 & 1) != 0)
		{
			delete(c, 4U);
		}
		return c;
	}

	internal unsafe static StatusCode GetStatusAt64(StatusBlock* c)
	{
		return (StatusCode)(*(int*)((IntPtr)c + 64));
	}

	internal unsafe static NativeStringBuffer* AsBaseDataBlock(DataBlock* c)
	{
		return (NativeStringBuffer*)c;
	}

	internal unsafe static NativeStringBuffer* GetDataAt24(DataBlock* c)
	{
		return (NativeStringBuffer*)((IntPtr)c + 24);
	}

	internal unsafe static KindCode GetKindAt68(DataBlock* c)
	{
		return (KindCode)(*(int*)((IntPtr)c + 68));
	}

	internal unsafe static void* DeleteDX(DX* c, uint A_0)
	{
		DestroyDX(c);
		if ((A_0 & 1) != 0)
		{
			delete(c, 8U);
		}
		return c;
	}

	/// <summary>
	/// Bit 7 of byte 3 as 0 or 1; byte 3 = 0x85 gives 1.
	/// </summary>
	internal unsafe static byte ReadPduFlagHigh(byte* rxPdu)
	{
		return (byte)((uint)(*(byte*)((IntPtr)rxPdu + 3)) >> 7);
	}

	/// <summary>
	/// Low three bits of byte 3; byte 3 = 0x85 gives 5.
	/// </summary>
	internal unsafe static byte ReadPduLowThreeBits(byte* rxPdu)
	{
		return (byte)(*(byte*)((IntPtr)rxPdu + 3) & 7);
	}

	internal static byte GetMaxByte()
	{
		return byte.MaxValue;
	}

	internal static byte GetSixConstant()
	{
		return 6;
	}

	internal unsafe static void* DeleteEV(EV* c, uint A_0)
	{
		DestroyEV(c);
		if ((A_0 & 1) != 0)
		{
			delete(c, 4U);
		}
		return c;
	}

	internal unsafe static NativeStringBuffer* AsBaseEW(EWBlock* c)
	{
		return (NativeStringBuffer*)c;
	}

	internal unsafe static NativeStringBuffer* GetDataAt24EW(EWBlock* c)
	{
		return (NativeStringBuffer*)((IntPtr)c + 24);
	}

	internal unsafe static uint ReadUInt32At48(EWBlock* c)
	{
		return (uint)(*(int*)((IntPtr)c + 48));
	}

	internal unsafe static EnumEO GetEnumAt56(EWBlock* c)
	{
		return (EnumEO)(*(int*)((IntPtr)c + 56));
	}

	internal unsafe static RefCounter* GetPointerAt52(EWBlock* c)
	{
		return (RefCounter*)(*(int*)((IntPtr)c + 52));
	}

	internal unsafe static ushort ReadUInt16At8(UInt16Holder* c)
	{
		return *(ushort*)((IntPtr)c + 8);
	}

	internal unsafe static RefCounter* GetPointerAt12(PointerHolder* c)
	{
		return (RefCounter*)(*(int*)((IntPtr)c + 12));
	}

	internal unsafe static byte ReadByteAt12(ByteHolder* c)
	{
		return *(byte*)((IntPtr)c + 12);
	}

	internal unsafe static NativeStringBuffer* GetDataAt24Rx(DataHolder* c)
	{
		return (NativeStringBuffer*)((IntPtr)c + 24);
	}

	internal unsafe static NativeStringBuffer* GetDataAt16(DataHolder16* c)
	{
		return (NativeStringBuffer*)((IntPtr)c + 16);
	}

	internal unsafe static EnumN1 GetEnumAt16(EnumEz* c)
	{
		return (EnumN1)(*(int*)((IntPtr)c + 16));
	}

	internal unsafe static NativeStringBuffer* GetDataAt20(EnumEz* c)
	{
		return (NativeStringBuffer*)((IntPtr)c + 20);
	}

	internal unsafe static EnumN1 GetEnumAt16Rg(NativeUnsignedIntegerDescription* c)
	{
		return (EnumN1)(*(int*)((IntPtr)c + 16));
	}

	internal unsafe static NativeStringBuffer* GetDataAt20Rg(NativeUnsignedIntegerDescription* c)
	{
		return (NativeStringBuffer*)((IntPtr)c + 20);
	}

	internal unsafe static EnumN1 GetEnumAt24(EnumRN* c)
	{
		return (EnumN1)(*(int*)((IntPtr)c + 24));
	}

	internal unsafe static NativeStringBuffer* GetDataAt28(EnumRN* c)
	{
		return (NativeStringBuffer*)((IntPtr)c + 28);
	}

	internal unsafe static EnumN1 GetEnumAt24RF(EnumRF* c)
	{
		return (EnumN1)(*(int*)((IntPtr)c + 24));
	}

	internal unsafe static NativeStringBuffer* GetDataAt28RF(EnumRF* c)
	{
		return (NativeStringBuffer*)((IntPtr)c + 28);
	}

	internal unsafe static RefCounter* GetPointerAt16(PointerHolder16* c)
	{
		return (RefCounter*)(*(int*)((IntPtr)c + 16));
	}

	/// <summary>
	/// Returns 1 when flag and deviceProtocol share at least one set bit, else 0; flag 0x06 with
	/// protocol 0x02 gives 1.
	/// </summary>
	internal unsafe static byte TestProtocolFlag(ProtocolBlock* c, byte flag, DeviceProtocol deviceProtocol)
	{
		int num;
		if ((flag & (int)deviceProtocol) == 0)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		return (byte)(int)((SignalResult)num);
	}

	internal unsafe static void* DeleteProtocolBlock(ProtocolBlock* c, uint A_0)
	{
		DestroyProtocolBlock(c);
		if ((A_0 & 1) != 0)
		{
			delete(c, 228U);
		}
		return c;
	}

	internal unsafe static void SetResponseHandler(ResponseOwner* c, PCLResponseHandlerEvent respHandlerEvent)
	{
		// The response handler handle lives at offset 8 of the owner and must already be
		// allocated, since SetResponseHandlerTarget only retargets it.
		SetResponseHandlerTarget((ResponseHandlerHandle*)((IntPtr)c + 8), respHandlerEvent);
	}

	[SecuritySafeCritical]
	internal unsafe static ResponseIterator GetResponseIterator(IteratorHandle* c)
	{
		return (ResponseIterator)((GCHandle)new IntPtr(*(int*)c)).Target;
	}

	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeResponseIterator(IteratorHandle* c)
	{
		((GCHandle)new IntPtr(*(int*)c)).Free();
		*(int*)c = 0;
	}

	/// <summary>
	/// Allocates a new handle and writes it over the slot without freeing what the slot held, so
	/// the slot must be empty or freed first.
	/// </summary>
	internal unsafe static IteratorHandle* SetResponseIterator(IteratorHandle* c, ResponseIterator t)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(t);
		*(int*)c = (int)value;
		return c;
	}

	[SecuritySafeCritical]
	internal unsafe static PCLResponseHandlerEvent GetResponseHandler(ResponseHandlerHandle* c)
	{
		return (PCLResponseHandlerEvent)((GCHandle)new IntPtr(*(int*)c)).Target;
	}

	[SecuritySafeCritical]
	internal unsafe static PCLResponseHandlerEvent GetResponseHandlerAlt(ResponseHandlerHandle* c)
	{
		return (PCLResponseHandlerEvent)((GCHandle)new IntPtr(*(int*)c)).Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ResponseHandlerHandle* SetResponseHandlerTarget(ResponseHandlerHandle* c, PCLResponseHandlerEvent t)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)c);
		handle.Target = t;
		return c;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeResponseHandler(ResponseHandlerHandle* c)
	{
		((GCHandle)new IntPtr(*(int*)c)).Free();
		*(int*)c = 0;
	}

	/// <summary>
	/// Like SetResponseIterator, overwrites the slot with a freshly allocated handle; pair each
	/// allocation with one FreeResponseHandler.
	/// </summary>
	internal unsafe static ResponseHandlerHandle* AllocResponseHandler(ResponseHandlerHandle* c, PCLResponseHandlerEvent t)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(t);
		*(int*)c = (int)value;
		return c;
	}

	/// <summary>
	/// Decrements the count at offset 4 and returns 1 only when it reaches zero; a count of 1
	/// becomes 0 and returns 1, a count of 2 returns 0.
	/// </summary>
	internal unsafe static byte DecrementRefAndCheck(RefCounter* c)
	{
		int num;
		int num2 = *(int*)((IntPtr)c + 4);
		num = num2 - 1;
		*(int*)((IntPtr)c + 4) = num;
		return (byte)((num == 0) ? 1 : 0);
	}

	internal unsafe static void DestroyK7(K7* c)
	{
		DestroyK7Members(c);
	}

	internal unsafe static NativeStringBuffer* AsBaseRM(RMBlock* c)
	{
		return (NativeStringBuffer*)c;
	}

	internal unsafe static NativeStringBuffer* GetDataAt24RM(RMBlock* c)
	{
		return (NativeStringBuffer*)((IntPtr)c + 24);
	}

	internal unsafe static UInt16Holder* GetPointerAt48(RMBlock* c)
	{
		return (UInt16Holder*)(*(int*)((IntPtr)c + 48));
	}

	internal unsafe static UInt16Holder* GetPointerAt52RM(RMBlock* c)
	{
		return (UInt16Holder*)(*(int*)((IntPtr)c + 52));
	}

	internal unsafe static UInt16Holder* GetPointerAt56(RMBlock* c)
	{
		return (UInt16Holder*)(*(int*)((IntPtr)c + 56));
	}

	internal unsafe static void* DeleteRM(RMBlock* c, uint A_0)
	{
		DestroyRMBlock(c);
		if ((A_0 & 1) != 0)
		{
			delete(c, 60U);
		}
		return c;
	}

	internal unsafe static void* DeleteRc(RcBlock* c, uint A_0)
	{
		DestroyRcBlock(c);
		if ((A_0 & 1) != 0)
		{
			delete(c, 4U);
		}
		return c;
	}

	/// <summary>
	/// Reads the 32-bit word at offset 4 of any Base and casts it to EnumN.
	/// </summary>
	internal unsafe static EnumN GetEnumAt4(Base* c)
	{
		return (EnumN)(*(int*)((IntPtr)c + 4));
	}
}
