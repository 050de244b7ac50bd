/*
 * Lets native report-engine objects call managed code and reach managed objects such as an ADO.NET
 * DataSet, an xslfo.FODocument and a StreamWriter. The extern declarations bind native string,
 * memory-manager, locking, term, field and data-source routines. The internal methods serve as
 * native member functions: they receive a raw object pointer and read or write its fields at fixed
 * byte offsets. Managed objects are held in native memory as GCHandle values stored in 4-byte
 * slots; a root constructor allocates the handle, getters resolve it, and FreeRoot releases and
 * zeroes it. The record-set methods keep a row index at offset 56 of the native table and mirror
 * the matching DataRow into the CDbTableADONET object found through the handle at offset 84.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using xslfo;
using Microsoft.VisualC;
using System.Data;

#pragma warning disable 0628
#pragma warning disable 0168
#pragma warning disable 0414
#pragma warning disable 0169

static partial class Module1 {
	/// <summary>
	/// The ThisCall imports take the native object pointer as p0, so each native call passes the
	/// object first and then the real arguments.
	/// </summary>
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void CStringEmpty(cstring* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern string_holder* CStringGetHolder(cstring* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern cstring* CStringConstruct(cstring* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool CStringIsEmpty(cstring* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern cstring* CStringAssign(cstring* p0, cstring* p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern cstring* CStringAppend(cstring* p0, cstring* p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern cstring* CStringAppend(cstring* p0, sbyte* p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* CStringChars(cstring* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void MemMgrFree(MemMgrBase* p0, void* p1);
	
	/// <summary>
	/// Returns a raw, unconstructed block of the given byte count; CreateDbEngine asks for 80
	/// bytes, TableClone and _CreateRecordSet for 104, and each then constructs the object in
	/// place.
	/// </summary>
	[DllImport("", EntryPoint="new", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* @new(uint p0);
	
	[DllImport("", EntryPoint="??0CSyncObject@@QAE@PBD@Z", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern CSyncObject* SyncObjectConstruct(CSyncObject* p0, sbyte* p1);
	
	[DllImport("", EntryPoint="??1CSyncObject@@UAE@XZ", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void SyncObjectDestruct(CSyncObject* p0);
	
	[DllImport("", EntryPoint="_time64", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern Int64 _time64(Int64* p0);
	
	/// <summary>
	/// The critical-section imports work on the _RTL_CRITICAL_SECTION that CriticalSectionInit,
	/// CriticalSectionLock and CriticalSectionUnlock locate 8 bytes into a CCriticalSection.
	/// </summary>
	[DllImport("", EntryPoint="DeleteCriticalSection@4", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);
	
	[DllImport("", EntryPoint="EnterCriticalSection@4", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* DataSourceGetName(CTDataSource* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* DataSourceGetPath(CTDataSource* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void delete(void* p0, MemMgrBase* p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void delete(void* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int FindHashPrime(int p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern CSingleLock* SingleLockConstruct(CSingleLock* p0, CSyncObject* p1, int p2);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int SingleLockUnlock(CSingleLock* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void StoreMessage(int p0, sbyte* p1, CWnd* p2);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void FreeBlock(void* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void ExceptionDelete(CException* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);
	
	/// <summary>
	/// Called from CriticalSectionLock to turn the structured exception caught there into the
	/// native memory exception.
	/// </summary>
	[DllImport("", EntryPoint="_AfxThrowMemoryException@0", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void AfxThrowMemoryException();
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);
	
	/// <summary>
	/// The memory-manager constructor works on caller-provided storage; MemMgrHolderDestruct runs
	/// the matching destructor in place without freeing that storage.
	/// </summary>
	[DllImport("", EntryPoint="??0MemMgrBase@@QAE@HH@Z", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern MemMgrBase* MemMgrConstruct(MemMgrBase* p0, int p1, int p2);
	
	[DllImport("", EntryPoint="??1MemMgrBase@@UAE@XZ", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void MemMgrDestruct(MemMgrBase* p0);
	
	[DllImport("", EntryPoint="?alloc_chk@MemMgrBase@@QAEPAXXZ", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* MemMgrAlloc(MemMgrBase* p0);
	
	/// <summary>
	/// Used by both ArrayDestruct overloads to release an array's element buffer.
	/// </summary>
	[DllImport("", EntryPoint="free_chk", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void free_chk(void* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int FindNextHashPrime(int p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern cstring* CStringConstruct(cstring* p0, sbyte* p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void CStringPreAllocate(cstring* p0, int p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void CStringDestruct(cstring* p0);
	
	/// <summary>
	/// The reserve and capacity helpers pass a byte count equal to the slot count shifted left by
	/// 2, because every slot is 4 bytes.
	/// </summary>
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* realloc_chk(void* p0, int p1);
	
	/// <summary>
	/// RecordSetArrayRemoveAt uses memmove because the source and destination ranges overlap when
	/// slots shift down by one.
	/// </summary>
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* memmove(void* p0, void* p1, uint p2);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern cstring* CStringAppend(cstring* p0, sbyte p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void RecordSetImplDestruct(IRecordSetImpl* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void FieldDestruct(CField* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern CTerm* TermConstruct(CTerm* p0, sbyte* p1, int p2, int p3, int p4);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int TermQueryInterface(CTerm* p0, int p1, void** p2);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern sbyte* TermGetName(CTerm* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern cstring* TermGetExpression(CTerm* p0, cstring* p1, CTDataSource* p2, int p3);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int TermGetType(CTerm* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool TermIsValid(CTerm* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool TermCheck(CTerm* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern IRecordSetImpl* RecordSetImplConstruct(IRecordSetImpl* p0, int p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void RecordSetImplSetFlag(IRecordSetImpl* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int RecordSetImplQueryInterface(IRecordSetImpl* p0, int p1, void** p2);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern CTDate* DateConstruct(CTDate* p0, double p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern double DateToDouble(CTDate* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern cstring* GetFilePathName(cstring* p0, sbyte* p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void DataSourceSetName(CTDataSource* p0, sbyte* p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern bv* DataSourceGetInfo(CTDataSource* p0);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern cstring* ElemGetName(CElemBase* p0, cstring* p1, [MarshalAs(UnmanagedType.U1)] bool p2, CTDataSource* p3);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern CField* FieldConstruct(CField* p0, int p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int FieldQueryInterface(CField* p0, int p1, void** p2);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern cstring* CStringConstruct(cstring* p0, cstring* p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void CStringTrimRight(cstring* p0, sbyte p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void CStringTrimLeft(cstring* p0, sbyte p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int CStringFind(cstring* p0, sbyte* p1);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int CStringFind(cstring* p0, sbyte* p1, int p2);
	
	/// <summary>
	/// Declared without DllImport; PostDllMainConstruct calls it with 1 and PostDllMainDestruct
	/// with 0 as the second argument.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int InternalDllMain(HINSTANCE__* p0, uint p1, void* p2);
	
	[DllImport("", EntryPoint="_AfxIsModuleDll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int AfxIsModuleDll();
	
	[DllImport("", EntryPoint="_AfxGetInstanceHandleHelper", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern HINSTANCE__* AfxGetInstanceHandleHelper();
	
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern int RawDllMain(HINSTANCE__* p0, uint p1, void* p2);
	
	[DllImport("", EntryPoint="", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint p0);
	
	internal unsafe static int _AfxInitManaged() {
		return 0;
	}
	
	internal unsafe static void ObjectSerialize(CObject* b, CArchive* ar) {
	}
	
	internal unsafe static void ObjectAssertValid(CObject* b) {
	}
	
	internal unsafe static void ObjectDump(CObject* b, CDumpContext* dc) {
	}
	
	/// <summary>
	/// Returns 1 on every call and never writes *previousCount, so callers must not read that value
	/// afterwards.
	/// </summary>
	internal unsafe static int SyncObjectUnlock(CSyncObject* b, int count, int* previousCount) {
		return 1;
	}
	
	/// <summary>
	/// Releases the lock through the native unlock; its return value is discarded because a
	/// destructor has no way to report it.
	/// </summary>
	internal unsafe static void SingleLockDestruct(CSingleLock* b) {
		SingleLockUnlock(b);
	}
	
	/// <summary>
	/// The critical section sits 8 bytes into the CCriticalSection. Only the structured exception
	/// code tested in the filter is turned into a 0 result; any other exception propagates. Returns
	/// 1 when initialization completes.
	/// </summary>
	internal unsafe static int CriticalSectionInit(CCriticalSection* b) {
		try {
			InitializeCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)b + 8));
		} catch when (-1073741801 == Marshal.GetExceptionCode()) {
			return 0;
		}
		return 1;
	}
	
	/// <summary>
	/// If entering raises the filtered exception code, it is rethrown as the native memory
	/// exception. Otherwise the call blocks until the section is owned and returns 1.
	/// </summary>
	internal unsafe static int CriticalSectionLock(CCriticalSection* b) {
		try {
			EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)b + 8));
		} catch when (-1073741801 == Marshal.GetExceptionCode()) {
			AfxThrowMemoryException();
		}
		return 1;
	}
	
	/// <summary>
	/// The timeout is ignored, so this overload waits without limit, exactly like the
	/// single-argument CriticalSectionLock.
	/// </summary>
	internal unsafe static int CriticalSectionLock(CCriticalSection* b, uint dwTimeout) {
		return CriticalSectionLock(b);
	}
	
	/// <summary>
	/// Must be called only by the thread that entered the section through CriticalSectionLock. It
	/// returns 1 on every call.
	/// </summary>
	internal unsafe static int CriticalSectionUnlock(CCriticalSection* b) {
		LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)b + 8));
		return 1;
	}
	
	/// <summary>
	/// *p is cleared first so that every failure path leaves it null. Two interface ids are
	/// accepted. b points 60 bytes inside the CDatabaseADO, so subtracting 60 recovers the object
	/// start, which is handed back with result 0 when it is non-null.
	/// </summary>
	internal unsafe static int DatabaseQueryInterface(CDatabaseADO* b, int iid, void** p) {
		*p = null;
		if (iid != 998079032 && iid != 1079699204) {
			return -2147467263;
		}
		CDatabaseADO* database = (CDatabaseADO*)((byte*)b - 60);
		*p = database;
		if (database != null) {
			return 0;
		}
		return -2147467263;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DatabaseCheckName(CDatabaseADO* b, sbyte* name) {
		return false;
	}
	
	internal unsafe static int DatabaseExecute(CDatabaseADO* b, sbyte* text, tagVARIANT* result) {
		return -2147467259;
	}
	
	/// <summary>
	/// Layout: element buffer pointer at offset 0 and an int at offset 8. free_chk is called when
	/// the pointer is null or that int is nonzero. A non-null buffer with a zero int at offset 8 is
	/// not passed to free_chk.
	/// </summary>
	internal unsafe static void ArrayDestruct(ac* b) {
		void* buffer = *(void**)b;
		if (buffer == null || *(int*)((byte*)b + 8) != 0) {
			free_chk(buffer);
		}
	}
	
	/// <summary>
	/// Forwards the part of the object that starts 60 bytes in to mm, the same offset
	/// DatabaseQueryInterface subtracts.
	/// </summary>
	internal unsafe static void DatabaseDestruct(CDatabaseADO* b) {
		mm((CDatabaseADO*)((byte*)b + 60));
	}
	
	internal unsafe static void DatabaseInterfaceDestruct(IDatabaseADO* b) {
	}
	
	/// <summary>
	/// Only one interface id is recognized. b points 76 bytes into the CDbEngineADO, so the object
	/// start is b minus 76. Any other id leaves *p null and returns the failure code.
	/// </summary>
	internal unsafe static int EngineQueryInterface(CDbEngineADO* b, int iid, void** p) {
		*p = null;
		if (iid == 997981776) {
			CDbEngineADO* engine = (CDbEngineADO*)((byte*)b - 76);
			*p = engine;
			if (engine != null) {
				return 0;
			}
		}
		return -2147467263;
	}
	
	/// <summary>
	/// Asks the object built by nc for the same database interface id that DatabaseQueryInterface
	/// accepts. The result is 0 when ok succeeds and the failure code otherwise; *db is filled only
	/// through ok.
	/// </summary>
	internal unsafe static int EngineOpenDatabase(CDbEngineADO* b, ITUnknown* unk, IDatabase** db) {
		if (!ok(nc(b, unk, 0), 998079032, db)) {
			return -2147467259;
		}
		return 0;
	}
	
	internal unsafe static void EngineSetShareRecordsets(CDbEngineADO* b, [MarshalAs(UnmanagedType.U1)] bool share, [MarshalAs(UnmanagedType.U1)] bool update) {
	}
	
	internal unsafe static int EngineAppendDataSource(CDbEngineADO* b, ITUnknown* unk) {
		return -1;
	}
	
	internal unsafe static void EngineRemoveDataSource(CDbEngineADO* b, CTDataSource* ds) {
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EngineIsDataSourceGrouped(CDbEngineADO* b, CTDataSource* ds, int flags) {
		// Reads the int at offset 16 of the data source and tests bit 18. For example, 0x40000
		// gives true and 0x20000 gives false. The flags argument is not used.
		bool grouped = ((uint)*(int*)((byte*)ds + 16) >> 18 & 1) != 0;
		return grouped;
	}
	
	internal unsafe static void EngineSetName(CDbEngineADO* b, sbyte* name) {
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EngineExpandNetName(CDbEngineADO* b, ITUnknown* unk, sbyte* name) {
		return false;
	}
	
	/// <summary>
	/// The entry's string lives 4 bytes in and is destroyed in place; the entry's own memory is not
	/// freed here.
	/// </summary>
	internal unsafe static void HEntryDestruct(ad* b) {
		CStringDestruct((cstring*)((byte*)b + 4));
	}
	
	/// <summary>
	/// Forwards the part of the engine that starts 16 bytes in to nw.
	/// </summary>
	internal unsafe static void EngineDestruct(CDbEngineADO* b) {
		nw((ah*)((byte*)b + 16));
	}
	
	internal unsafe static void DbEngineInterfaceDestruct(IDbEngine* b) {
	}
	
	/// <summary>
	/// Allocates 80 bytes and constructs the engine in place through na. The constructed flag is
	/// set only after na returns, so if na throws, the finally block deletes the raw block before
	/// the exception propagates. A null allocation yields a null engine pointer without calling na.
	/// </summary>
	internal unsafe static IDbEngine* CreateDbEngine() {
		CDbEngineADO* b = (CDbEngineADO*)@new(80u);
		bool constructed = false;
		CDbEngineADO* engine;
		try {
			if (b != null) {
				engine = na(b, 1);
			} else {
				engine = null;
			}
			constructed = true;
		} finally {
			if (!constructed) {
				delete((void*)b);
			}
		}
		return (IDbEngine*)engine;
	}
	
	/// <summary>
	/// The slot holds a GCHandle as a 32-bit int. Freeing it lets the collector reclaim the target.
	/// Zeroing the slot means a second FreeRoot or a later getter sees 0 rather than a handle that
	/// was already released.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void FreeRoot(ab* b) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)b));
		handle.Free();
		*(int*)b = 0;
	}
	
	[DebuggerStepThrough]
	internal unsafe static ab* DataSetRootAssign(ab* b, System.Data.DataSet t) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)b));
		handle.Target = t;
		return b;
	}
	
	/// <summary>
	/// Returns null when the handle's target is null. A target of another type makes the cast throw
	/// InvalidCastException.
	/// </summary>
	internal unsafe static System.Data.DataSet DataSetRootTarget(ab* b) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)b));
		return (System.Data.DataSet)handle.Target;
	}
	
	/// <summary>
	/// Resolves the handle the same way as DataSetRootTarget.
	/// </summary>
	internal unsafe static System.Data.DataSet DataSetRootValue(ab* b) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)b));
		return (System.Data.DataSet)handle.Target;
	}
	
	/// <summary>
	/// Treats aj as starting with a MemMgrBase and destroys it in place.
	/// </summary>
	internal unsafe static void MemMgrHolderDestruct(aj* b) {
		MemMgrDestruct((MemMgrBase*)b);
	}
	
	/// <summary>
	/// Uses the same layout and free condition as the ArrayDestruct overload for ac.
	/// </summary>
	internal unsafe static void ArrayDestruct(ak* b) {
		void* buffer = *(void**)b;
		if (buffer == null || *(int*)((byte*)b + 8) != 0) {
			free_chk(buffer);
		}
	}
	
	/// <summary>
	/// Layout: slot buffer at offset 0, count at 4, and 4-byte slots. tail is the number of slots
	/// after idx. For example, with count 5 and idx 1, tail is 3 and 12 bytes move from slot 2 to
	/// slot 1. Removing the last slot gives tail 0, so only the count drops. idx must lie within
	/// the current count.
	/// </summary>
	internal unsafe static void RecordSetArrayRemoveAt(af* b, int idx) {
		int tail = *(int*)((byte*)b + 4) - idx - 1;
		if (tail > 0) {
			byte* slot = *(byte**)b + idx * 4;
			memmove(slot, slot + 4, (uint)(tail << 2));
		}
		*(int*)((byte*)b + 4) = *(int*)((byte*)b + 4) - 1;
	}
	
	/// <summary>
	/// Capacity lives at offset 8. On growth the new size is the largest of num, twice the old
	/// capacity, and 4. For example, capacity 3 and num 5 give 6 slots (24 bytes), and capacity 0
	/// and num 1 give 4 slots. The buffer never shrinks, and the count at offset 4 is untouched.
	/// </summary>
	internal unsafe static void RecordSetArrayReserve(af* b, int num) {
		int capacity = *(int*)((byte*)b + 8);
		if (num > capacity) {
			int doubled = capacity << 1;
			int grown = num > doubled ? num : doubled;
			int size = grown > 4 ? grown : 4;
			*(void**)b = realloc_chk(*(void**)b, size << 2);
			*(int*)((byte*)b + 8) = size;
		}
	}
	
	/// <summary>
	/// Unlike the reserve helpers, this sets capacity to exactly num and can shrink it. The count
	/// at offset 4 is then clamped, so count 7 with num 5 becomes 5. It does nothing when num
	/// already equals the capacity.
	/// </summary>
	internal unsafe static void EntryArraySetCapacity(al* b, int num) {
		if (num != *(int*)((byte*)b + 8)) {
			*(void**)b = realloc_chk(*(void**)b, num << 2);
			*(int*)((byte*)b + 8) = num;
			int count = *(int*)((byte*)b + 4);
			*(int*)((byte*)b + 4) = count < num ? count : num;
		}
	}
	
	/// <summary>
	/// Maps the column's CLR type to a *t_type code (3 for Boolean, 1 for numbers, 2 for DateTime,
	/// 0 for String) and sets *t_len to a numeric width code or to the string MaxLength. Types not
	/// listed, such as Object, leave *t_type unwritten and *t_len at 0.
	/// </summary>
	internal unsafe static void ADO2TargetTypes(System.Data.DataColumn col, int* t_type, int* t_len) {
		*t_len = 0;
		switch (System.Type.GetTypeCode(col.DataType)) {
		case TypeCode.Boolean:
			*t_type = 3;
			break;
		case TypeCode.Char:
		case TypeCode.SByte:
		case TypeCode.Byte:
		case TypeCode.UInt16:
			// Changes the column itself to Int16 so that stored values match the reported type.
			// ADO.NET refuses a DataType change once the column holds data, so this must run
			// before rows are filled.
			col.DataType = typeof(System.Int16);
			*t_type = 1;
			*t_len = 61441;
			break;
		case TypeCode.Int16:
			*t_type = 1;
			*t_len = 61441;
			break;
		case TypeCode.UInt32:
		case TypeCode.Int64:
		case TypeCode.UInt64:
			// UInt32, Int64 and UInt64 columns are switched to Int32 and reported with the same
			// width code as Int32.
			col.DataType = typeof(System.Int32);
			*t_type = 1;
			*t_len = 61442;
			break;
		case TypeCode.Int32:
			*t_type = 1;
			*t_len = 61442;
			break;
		case TypeCode.Single:
			*t_type = 1;
			*t_len = 61443;
			break;
		case TypeCode.Double:
			*t_type = 1;
			*t_len = 61444;
			break;
		case TypeCode.Decimal:
			*t_type = 1;
			*t_len = 61445;
			break;
		case TypeCode.DateTime:
			*t_type = 2;
			break;
		case TypeCode.String:
			*t_type = 0;
			*t_len = col.MaxLength;
			break;
		}
	}
	
	/// <summary>
	/// The native table keeps the handle of its managed companion at offset 84; every record-set
	/// method below reaches the managed table, its rows array and its current row through this
	/// lookup.
	/// </summary>
	private unsafe static CDbTableADONET ManagedTable(CDbTableADO* b) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)b + 84)));
		return (CDbTableADONET)handle.Target;
	}
	
	/// <summary>
	/// Stores the source at offset 8 and writes the database interface obtained through qv into the
	/// slot at offset 88.
	/// </summary>
	internal unsafe static void TableInit(CDbTableADO* b, IDatabase* d, ITUnknown* s) {
		*(ITUnknown**)((byte*)b + 8) = s;
		qv(d, 1079699204, (IDatabaseADO**)((byte*)b + 88));
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TableOpenFromView(CDbTableADO* b, bm* view) {
		if (!ou(b, true, true)) {
			return false;
		}
		CDbTableADO* player = (CDbTableADO*)((byte*)b + 32);
		qq((br*)player);
		return ManagedTable(b).InitFields(b, view, (bn*)player);
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TableClose(CDbTableADO* b) {
		return false;
	}
	
	internal unsafe static void TableReportPos(CDbTableADO* b, ICancelableJob* job, [MarshalAs(UnmanagedType.U1)] bool report) {
	}
	
	internal unsafe static int TableCount(CDbTableADO* b, cstring* @where, CStatisticsHost* stats, int* count, IDbSink* sink, ICancelableJob* job) {
		return -2147467259;
	}
	
	/// <summary>
	/// Drops only the managed table and current row; the rows array and the index at offset 56 are
	/// left as they are.
	/// </summary>
	internal unsafe static void TableResetDatabase(CDbTableADO* b) {
		ManagedTable(b).table = null;
		ManagedTable(b).row = null;
	}
	
	/// <summary>
	/// Returns 0 only when both ou and the managed GetDbFields succeed, and the same failure code
	/// for either failure.
	/// </summary>
	internal unsafe static int TableGetDbFields(CDbTableADO* b, z* list, [MarshalAs(UnmanagedType.U1)] bool force, [MarshalAs(UnmanagedType.U1)] bool get_fields) {
		if (!ou(b, false, force)) {
			return -2147467259;
		}
		if (!ManagedTable(b).GetDbFields(list, force, get_fields)) {
			return -2147467259;
		}
		return 0;
	}
	
	/// <summary>
	/// Offset 56 is the row index, where -1 means no current row. It is reset first, so an empty
	/// rows array leaves the table unpositioned and returns 1. Otherwise it moves to row 0 and
	/// returns 0.
	/// </summary>
	internal unsafe static int TableMoveFirst(CDbTableADO* b) {
		*(int*)((byte*)b + 56) = -1;
		CDbTableADONET table = ManagedTable(b);
		if (table.rows.Length != 0) {
			*(int*)((byte*)b + 56) = 0;
			table.row = ((System.Collections.IList)table.rows)[0] as System.Data.DataRow;
			return 0;
		}
		return 1;
	}
	
	/// <summary>
	/// Fails when no row is current. At the end, the index and row are left unchanged and 1 is
	/// returned; for example, with 3 rows at index 2, next is 3 and the cursor stays on the last
	/// row.
	/// </summary>
	internal unsafe static int TableMoveNext(CDbTableADO* b) {
		if (*(int*)((byte*)b + 56) < 0) {
			return -2147467259;
		}
		CDbTableADONET table = ManagedTable(b);
		int next = *(int*)((byte*)b + 56) + 1;
		if (next >= table.rows.Length) {
			return 1;
		}
		*(int*)((byte*)b + 56) = next;
		table.row = ((System.Collections.IList)table.rows)[next] as System.Data.DataRow;
		return 0;
	}
	
	/// <summary>
	/// At index 0 it returns 1 without moving. Otherwise it steps back one and refreshes the
	/// current row.
	/// </summary>
	internal unsafe static int TableMovePrev(CDbTableADO* b) {
		int position = *(int*)((byte*)b + 56);
		if (position < 0) {
			return -2147467259;
		}
		if (position == 0) {
			return 1;
		}
		*(int*)((byte*)b + 56) = position - 1;
		CDbTableADONET table = ManagedTable(b);
		table.row = ((System.Collections.IList)table.rows)[position - 1] as System.Data.DataRow;
		return 0;
	}
	
	/// <summary>
	/// Requires a current row. Asking for the current index returns 0 before the rows array is
	/// consulted, and an index at or past the end returns 1 with the cursor unchanged.
	/// </summary>
	internal unsafe static int TableMoveTo(CDbTableADO* b, int pos) {
		int position = *(int*)((byte*)b + 56);
		if (position < 0) {
			return -2147467259;
		}
		if (position == pos) {
			return 0;
		}
		CDbTableADONET table = ManagedTable(b);
		if (pos >= table.rows.Length) {
			return 1;
		}
		*(int*)((byte*)b + 56) = pos;
		table.row = ((System.Collections.IList)table.rows)[pos] as System.Data.DataRow;
		return 0;
	}
	
	/// <summary>
	/// Uses the same allocate-then-construct-in-place pattern as CreateDbEngine, with 104 bytes and
	/// oq. The clone shares the same DataTable object rather than a copy, and it copies the ints at
	/// offsets 12 and 16; the row index and current row are not copied here.
	/// </summary>
	internal unsafe static IRecordSetImpl* TableClone(CDbTableADO* b) {
		CDbTableADO* memory = (CDbTableADO*)@new(104u);
		bool constructed = false;
		CDbTableADO* copy;
		try {
			if (memory != null) {
				copy = oq(memory, 1);
			} else {
				copy = null;
			}
			constructed = true;
		} finally {
			if (!constructed) {
				delete((void*)memory);
			}
		}
		ManagedTable(copy).table = ManagedTable(b).table;
		*(int*)((byte*)copy + 12) = *(int*)((byte*)b + 12);
		*(int*)((byte*)copy + 16) = *(int*)((byte*)b + 16);
		return (IRecordSetImpl*)copy;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TableCanBookmark(CDbTableADO* b, ITUnknown* unk) {
		return true;
	}
	
	internal unsafe static int TableQueryStatistics(CDbTableADO* b, CDbStatistics* stat) {
		return -2147467259;
	}
	
	internal unsafe static int TableUnsupported(CDbTableADO* b) {
		return -2147467263;
	}
	
	internal unsafe static int TableGetBookmark(CDbTableADO* b, CRecordID* id) {
		return -2147467259;
	}
	
	/// <summary>
	/// The list is not filled. The result is the int at offset 60, which TableInsertEnd raises by
	/// one for each row it adds.
	/// </summary>
	internal unsafe static int TableGetIndexFields(CDbTableADO* b, aa* list) {
		return *(int*)((byte*)b + 60);
	}
	
	internal unsafe static int TableFind(CDbTableADO* b, IWhere* w) {
		return -2147467263;
	}
	
	/// <summary>
	/// Starts an edit on the current row only when one exists, so calling it while unpositioned
	/// does nothing.
	/// </summary>
	internal unsafe static void TableBeginEdit(CDbTableADO* b, [MarshalAs(UnmanagedType.U1)] bool d) {
		if (ManagedTable(b).row != null) {
			ManagedTable(b).row.BeginEdit();
		}
	}
	
	/// <summary>
	/// AcceptChanges commits every pending change in the whole table, not just the current row, and
	/// ends any open row edits. The method returns false in every case.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TableEndEdit(CDbTableADO* b, IWhere* d) {
		if (ManagedTable(b).table != null) {
			ManagedTable(b).table.AcceptChanges();
		}
		return false;
	}
	
	/// <summary>
	/// NewRow creates a detached row with the table's schema and makes it the current row; it joins
	/// the table only in TableInsertEnd. The row index at offset 56 is not changed.
	/// </summary>
	internal unsafe static void TableInsert(CDbTableADO* b, [MarshalAs(UnmanagedType.U1)] bool d) {
		CDbTableADONET table = ManagedTable(b);
		if (table.table != null) {
			table.row = table.table.NewRow();
			table.row.BeginEdit();
		}
	}
	
	/// <summary>
	/// Must follow TableInsert, because Rows.Add throws when the current row already belongs to the
	/// table. After adding, it commits and bumps the counter at offset 60. It returns true even
	/// when there is no table.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TableInsertEnd(CDbTableADO* b, tagVARIANT* d) {
		CDbTableADONET table = ManagedTable(b);
		if (table.table != null) {
			table.table.Rows.Add(table.row);
			table.table.AcceptChanges();
			*(int*)((byte*)b + 60) = *(int*)((byte*)b + 60) + 1;
		}
		return true;
	}
	
	internal unsafe static int TableOpenSingle(CDbTableADO* b, cstring* @where, bm* groups, bm* view, bm* sort, IDbSink* sink, ICancelableJob* job) {
		return -2147467263;
	}
	
	internal unsafe static int TableOpen(CDbTableADO* b, cstring* @where, bm* groups, bm* view, bm* sort, IDbSink* sink, ICancelableJob* job) {
		return -2147467263;
	}
	
	internal unsafe static void TableSetIndex(CDbTableADO* b, sbyte* tbl_name, sbyte* index_name) {
	}
	
	internal unsafe static void TableSetName(CDbTableADO* b, sbyte* tbl_name) {
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TableOnAppendDataSource(CDbTableADO* b, ca* list) {
		return false;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TableCreateSourceFromDb(CDbTableADO* b, ITUnknown* unk, z* list, [MarshalAs(UnmanagedType.U1)] bool report, int flags) {
		return false;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TableCreateSourceFromDb(CDbTableADO* b, ITUnknown* unk, sbyte* name, z* list, [MarshalAs(UnmanagedType.U1)] bool report, int flags) {
		return false;
	}
	
	internal unsafe static int TableGoToBookmark(CDbTableADO* b, CRecordID* r_id, [MarshalAs(UnmanagedType.U1)] bool down, [MarshalAs(UnmanagedType.U1)] bool first) {
		return -2147467263;
	}
	
	internal unsafe static void TableSaveConnection(CDbTableADO* b) {
	}
	
	/// <summary>
	/// Forwards the part of the table that starts 100 bytes in to os.
	/// </summary>
	internal unsafe static void TableDestruct(CDbTableADO* b) {
		os((CDbTableADO*)((byte*)b + 100));
	}
	
	/// <summary>
	/// The embedded CField starts 24 bytes in and is destroyed in place.
	/// </summary>
	internal unsafe static void FieldAdoDestruct(CFieldADO* b) {
		FieldDestruct((CField*)((byte*)b + 24));
	}
	
	/// <summary>
	/// For its own type id, b is 32 bytes into the CFieldADO, and the object start is returned with
	/// result 0. Every other id is delegated to the base CField query, using b minus 8.
	/// </summary>
	internal unsafe static int FieldAdoQueryInterface(CFieldADO* b, int iid, void** p) {
		*p = null;
		if (iid == 1079730999) {
			CFieldADO* field = (CFieldADO*)((byte*)b - 32);
			*p = field;
			if (field != null) {
				return 0;
			}
		}
		return FieldQueryInterface((CField*)((byte*)b - 8), iid, p);
	}
	
	/// <summary>
	/// Returns the same id that FieldAdoQueryInterface answers with the CFieldADO itself.
	/// </summary>
	internal unsafe static int FieldAdoGetTypeId(CFieldADO* b) {
		return 1079730999;
	}
	
	internal unsafe static void FieldAdoSetFake(CFieldADO* b, [MarshalAs(UnmanagedType.U1)] bool fake) {
	}
	
	/// <summary>
	/// Builds a 104-byte table with the same allocate, construct and delete-on-throw steps as
	/// TableClone.
	/// </summary>
	internal unsafe static IRecordSet* _CreateRecordSet() {
		CDbTableADO* b = (CDbTableADO*)@new(104u);
		bool constructed = false;
		CDbTableADO* table;
		try {
			if (b != null) {
				table = oq(b, 1);
			} else {
				table = null;
			}
			constructed = true;
		} finally {
			if (!constructed) {
				delete((void*)b);
			}
		}
		return (IRecordSet*)table;
	}
	
	/// <summary>
	/// Releases a handle slot the same way as FreeRoot for ab, leaving the slot at 0.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void FreeRoot(bs* b) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)b));
		handle.Free();
		*(int*)b = 0;
	}
	
	[DebuggerStepThrough]
	internal unsafe static void FreeRoot(bt* b) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)b));
		handle.Free();
		*(int*)b = 0;
	}
	
	[DebuggerStepThrough]
	internal unsafe static void FreeRoot(bu* b) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)b));
		handle.Free();
		*(int*)b = 0;
	}
	
	/// <summary>
	/// Uses the same growth rule as RecordSetArrayReserve: the larger of num and double the
	/// capacity, with at least 4 slots.
	/// </summary>
	internal unsafe static void TermArrayReserve(ae* b, int num) {
		int capacity = *(int*)((byte*)b + 8);
		if (num > capacity) {
			int doubled = capacity << 1;
			int grown = num > doubled ? num : doubled;
			int size = grown > 4 ? grown : 4;
			*(void**)b = realloc_chk(*(void**)b, size << 2);
			*(int*)((byte*)b + 8) = size;
		}
	}
	
	/// <summary>
	/// GCHandle.Alloc makes a normal handle that keeps the document alive until FreeRoot runs on
	/// the same slot. The handle value must fit in the 4-byte slot.
	/// </summary>
	internal unsafe static ce* DocumentRootConstruct(ce* b, xslfo.FODocument t) {
		*(int*)b = GCHandle.ToIntPtr(GCHandle.Alloc(t)).ToInt32();
		return b;
	}
	
	[DebuggerStepThrough]
	internal unsafe static void FreeRoot(ce* b) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)b));
		handle.Free();
		*(int*)b = 0;
	}
	
	/// <summary>
	/// Returns the document held by the slot; the slot must not have been freed.
	/// </summary>
	internal unsafe static xslfo.FODocument DocumentRootGet(ce* b) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)b));
		return (xslfo.FODocument)handle.Target;
	}
	
	/// <summary>
	/// Pins the stream object's lifetime to the slot in the same way as DocumentRootConstruct, and
	/// is released by FreeRoot for cf.
	/// </summary>
	internal unsafe static cf* StreamRootConstruct(cf* b, CStreamNET t) {
		*(int*)b = GCHandle.ToIntPtr(GCHandle.Alloc(t)).ToInt32();
		return b;
	}
	
	[DebuggerStepThrough]
	internal unsafe static void FreeRoot(cf* b) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)b));
		handle.Free();
		*(int*)b = 0;
	}
	
	internal unsafe static CStreamNET StreamRootGet(cf* b) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)b));
		return (CStreamNET)handle.Target;
	}
	
	/// <summary>
	/// Roots the StreamWriter in the slot until FreeRoot for cg releases it; the writer is neither
	/// flushed nor closed there.
	/// </summary>
	internal unsafe static cg* WriterRootConstruct(cg* b, System.IO.StreamWriter t) {
		*(int*)b = GCHandle.ToIntPtr(GCHandle.Alloc(t)).ToInt32();
		return b;
	}
	
	[DebuggerStepThrough]
	internal unsafe static void FreeRoot(cg* b) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)b));
		handle.Free();
		*(int*)b = 0;
	}
	
	internal unsafe static System.IO.StreamWriter WriterRootGet(cg* b) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)b));
		return (System.IO.StreamWriter)handle.Target;
	}
	
	/// <summary>
	/// Offset 0 records whether the module is a DLL and offset 4 records the instance handle.
	/// InternalDllMain is called with 1 only in the DLL case, so for an executable nothing is
	/// called.
	/// </summary>
	internal unsafe static PostDllMain* PostDllMainConstruct(PostDllMain* b) {
		*(int*)b = 0;
		*(int*)b = AfxIsModuleDll();
		HINSTANCE__* instance = AfxGetInstanceHandleHelper();
		*(HINSTANCE__**)((byte*)b + 4) = instance;
		if (*(int*)b != 0) {
			InternalDllMain(instance, 1u, null);
		}
		return b;
	}
	
	/// <summary>
	/// Uses the flag and instance handle saved by PostDllMainConstruct, so it calls InternalDllMain
	/// with 0 exactly when the constructor made the matching call with 1.
	/// </summary>
	internal unsafe static void PostDllMainDestruct(PostDllMain* b) {
		if (*(int*)b != 0) {
			InternalDllMain(*(HINSTANCE__**)((byte*)b + 4), 0u, null);
		}
	}
	
	/// <summary>
	/// Calls RawDllMain with a null instance and reason 1 and changes nothing in the object.
	/// </summary>
	internal unsafe static PostRawDllMain* PostRawDllMainConstruct(PostRawDllMain* b) {
		RawDllMain(null, 1u, null);
		return b;
	}
}
