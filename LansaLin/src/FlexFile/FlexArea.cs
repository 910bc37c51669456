/*
 * Manages a memo file that stores typed, variable-length records at block-aligned positions after
 * two 512-byte headers: a block-size and next-free-block header at offset 0, and a header carrying
 * a signature at offset 512. Writers go through PutData or Delete, which wrap their work in the
 * nested Begin/End pair. In shared mode, the outermost Begin locks byte 0 and rereads both
 * headers, and the outermost End writes any header marked dirty and releases the lock. Freed space
 * is kept in two indexes of holes, one keyed by length and one by position, so PutData can reuse a
 * hole and DeleteData can merge neighbouring holes or shrink the file. Reads go through GetData,
 * which hands a record's length and type to a callback that reads from the single shared stream.
 */
using System;
using System.IO;
using System.Text;
using System.Security;
using Sytarix.Runtime;

namespace LansaLin.FlexFile
{

    /// <summary>
    /// Each instance holds at most one open stream together with its header copies, lock depth and
    /// free-space indexes. The constructor leaves it without a file until Open supplies one.
    /// </summary>
    public class FlexArea
    {

        //////////////// DB4 Complex tokens and pseudo-tokens internal to FlexAPI
        private const Byte Flex2_nullToken = 0; //FPT_NOVALUE;
        private const Byte Flex2_Array = 1; //FPT_16BIT_ARRAY
        private const Byte Flex2_BlankToken = 2; //FPT_EMPTYSTRING;

        private const Byte Flex2_Character = 3; //FPT_CHAR;
        /// <summary>
        /// GetDataLen reports this code as an unsupported compressed type instead of returning a
        /// length.
        /// </summary>
        private const Byte Flex2_CompCharacter = 0x83; //FPT_COMP_CHAR
        private const Byte Flex2_Date = 4; //FPT_JDATE;
        private const Byte Flex2_Error = 5;
        private const Byte Flex2_FFArray = 6;
        /// <summary>
        /// For this code GetDataLen leaves both lengths at UnknownDataLen, although
        /// Flex2TypeToNewType would map it to the 16-bit array type.
        /// </summary>
        private const Byte Flex2_Global_array = 7;
        private const Byte Flex2_Integer = 9; //FPT_SLONG;
        private const Byte Flex2_Deleted_Block = 10;
        private const Byte Flex2_Index_Block = 11;
        private const Byte Flex2_Logical = 12; //FPT_LOGICAL
        private const Byte Flex2_Memo = 13;
        private const Byte Flex2_Numeric = 14; //FPT_DOUBLE_ITEM;
        private const Byte Flex2_Object = 15; //FPT_CL_OBJECT;
        private const Byte Flex2_FFString = 19;
        private const Byte Flex2_Undefined = 21;
        private const Byte Flex2_Nil = 24; //FPT_NIL
        private const Byte Flex2_Zipped = 26; //FPT_ZIPPED
        /// <summary>
        /// Maps to FPT_EMPTYSTRING, the same as Flex2_BlankToken.
        /// </summary>
        private const Byte Flex2_Spaces = 32; //FPT_EMPTYSTRING;


        /////////////////////////////////////////////////////////////////////////////
        //                       File Format Identifiers                           //
        /////////////////////////////////////////////////////////////////////////////

        private const string FF3_SIGNATURE = "FlexFile3"; //<----- 9 characters only
        /// <summary>
        /// Length of the signature field at the start of the extension header;
        /// HdrOffsets.VERSIONMAJ follows it at byte 9.
        /// </summary>
        private const int FF3_SIGNATURELEN = 9;

        private const int DBF_MEMOFIELD_WIDTH = 10;





        ///////////////////////////////////////////////////////////////////////////
        //                     Default Block Sizes                               //
        ///////////////////////////////////////////////////////////////////////////
        public const int DEFAULT_FPT_BLOCKSIZE = 64;
        public const int DEFAULT_DBV_BLOCKSIZE = 1;

        /// <summary>
        /// Block sizes below this are not stored in the fox header's BlockSize field.
        /// WriteNewHeaders puts them in the extension header's AltBlockSize instead, and Open and
        /// Begin fall back to that field when the fox value reads 0.
        /// </summary>
        public const int MIN_FOXPRO_BLOCKSIZE = 32;



        private const int FPT_HEADER_OFFSET = 0; //FPT only, obsolete

        private const int FPT_HEADER_SIZE = 512; //FPT only, obsolete


        /// <summary>
        /// The extension header fills bytes 512 to 1023, right after the 512-byte fox header. A new
        /// file therefore has 1024 header bytes before its first data block.
        /// </summary>
        private const int FLEX_HEADER_OFFSET = 512;

        private const int FLEX_HEADER_SIZE = 512;


        private const int FLEX_HEADER_BLOCKSIZE = 512;  //THIS  CAN NEVER BE CHANGED!
        private const int VERSION_MAJOR = 2;  
        private const int VERSION_MINOR = 8;

        ////////////////////////////INDEX
        private const int INDEX_NODE_SIZE = 1018;
        //INDEX END

        private const int WAIT_FOR_LOCK_SECONDS = 10;
        private const int LOCK_RETRY_DELAY = 4;


        /// <summary>
        /// Absolute file position of RootPtr: 512 plus its offset 24 inside the extension header.
        /// RootLock locks these 4 bytes apart from the byte-0 section lock.
        /// </summary>
        internal const int ROOTPTR_OFFSET = 536; //FLEX_HEADER_OFFSET + 24;
        

        /// <summary>
        /// Sentinel in DBFMemoInfo's DataLen and RawDataLen meaning the length has not yet been
        /// read from the file. GetDataLen and GetRawDataLen treat it as a request to read the
        /// record's token.
        /// </summary>
        public const uint UnknownDataLen = 0xFFFFFFFF;


        ///////////////////////////FILLERS////////////////////
        private const byte INDEX_NODE_PAD = 0xF2;  //242
        /// <summary>
        /// Byte that PutData writes as the last byte of the padding that rounds a record up to the
        /// block size.
        /// </summary>
        private const byte LEFTOVER_DATASPACE_PAD = 0xAF;// 175
        private const byte FLEX_HEADER_FILLER = 0xF9;   //249
        private const byte EXCESS_DATASPACE_FILLER = 0xFE;  //254 Can be used on any datatype or even for the entire header sector
        private const byte DELETED_DATA = 0xF0;  //240
        private const byte DELETED_INDEX_NODE = 0xF7;//247

        /////////////////////////////////////////////////////////////////////////////
        //                       STACK BUFFER DEFAULT                              //
        /////////////////////////////////////////////////////////////////////////////

        private const int MAX_TRANSFER_BUFFER_SIZE = 10240;
        private const int STACK_BUFFER_SIZE = 1024;
        /////////////////////////////////////////////////////////////////////////////
        //                       Data Token Offsets & Sizes                        //
        /////////////////////////////////////////////////////////////////////////////

        private const int TYPEOFFSET = 0;

        /// <summary>
        /// Token layout: the type sits at byte 0 and the 32-bit length at byte 4 of an 8-byte
        /// token, so a record's data begins 8 bytes after its block start.
        /// </summary>
        private const int LENGTHOFFSET = 4;

        public const int TOKENLENGTH = 8;  //Combo of type (Byte) and size (uint)

        public const int FLEX2DATATOKENLENGTH = 8;

        private const int FPTDATATOKENLENGTH = 8;


        /////////////////////////////////////////////////////////////////////////////
        //                       Error GetSet  variables                           //
        /////////////////////////////////////////////////////////////////////////////

        private ErrorInfo m_ErrInfo;
        /// <summary>
        /// Counts live instances: the constructor adds one and the finalizer subtracts one.
        /// </summary>
        static internal int m_iCount;

        /////////////////////////////////////////////////////////////////////////////
        //                       Flex  Header  variables                           //
        //                       Read/Write As a sector                            //
        /////////////////////////////////////////////////////////////////////////////

        private FlexHeader m_FlexHeader;

        private FoxHeader m_FoxHeader;

        private FlexAPIError m_pFlexErr;

        /// <summary>
        /// The one stream shared by both headers, the two indexes and every read or write. It is
        /// null whenever no file is attached.
        /// </summary>
        private FileStream m_hFileHandle;
        /// <summary>
        /// Next free block number, so the byte end of used space is this value times m_uiBlockSize.
        /// SetNewFileLength updates it and marks the fox header dirty, and WriteFoxHeader copies it
        /// into the header before writing.
        /// </summary>
        private uint m_ulNextFreeBlock;
        /// <summary>
        /// Bytes per block, the unit of every block number. It is 0 until a header or
        /// WriteNewHeaders supplies it.
        /// </summary>
        private ushort m_uiBlockSize;


        private string m_pszFileName;     // buffer for the filename
        private string m_pszAlias;        //its alias (used for indexes right/only
        private bool m_bIsAFlexFile;
        private bool m_bIsAFlex2File;
        private bool m_bRootLocked;

        /// <summary>
        /// Positions of freed index nodes. After deleting a record, DeleteData pops each one and
        /// frees it as a region of 1018 bytes.
        /// </summary>
        private ULStack m_DeadIndexBlocks;

        /// <summary>
        /// Depth of nested Begin calls. Only the outermost Begin takes the byte-0 lock, and only
        /// the End that finds the count at 1 writes headers and releases the lock.
        /// </summary>
        private uint m_uiLockCount;

        /// <summary>
        /// Dirty flags: End, Flush and Close write a header only when its flag is set, and the two
        /// write methods clear the flag once the write succeeds.
        /// </summary>
        private bool m_bHotFlexHeader;  //dirty FlexHeader
        private bool m_bHotFoxHeader;  //dirty foxpro header
        private bool m_bShared;
        private bool m_bReadonly;


        /////////////INDEX
        internal LengthIndex LenIndex;
        internal LocationIndex LocIndex;
        ////////////END

        ///////////Default Block size for new files
        public UInt16 m_uiDefaultBlockSize = DEFAULT_FPT_BLOCKSIZE;

        /////////////////////////////////////////////////////////////////////////////
        //                       Constructor & Destructor                          //
        /////////////////////////////////////////////////////////////////////////////

        public FlexArea(ErrorInfo errInfo)
        {
            // Both indexes receive a reference back to this area.
            LocIndex = new LocationIndex(this);
            LenIndex = new LengthIndex(this);

            m_FlexHeader = new FlexArea.FlexHeader();
            m_FoxHeader = new FlexArea.FoxHeader();


            m_ErrInfo = errInfo;
            m_hFileHandle = null;
            m_ulNextFreeBlock = 0;
            m_uiBlockSize = 0;
            m_pszFileName = null;
            m_pszAlias = null;
            m_bIsAFlexFile = false;
            m_bIsAFlex2File = false;
            m_bHotFlexHeader = false;
            m_bHotFoxHeader = false;
            m_bRootLocked = false;
            m_uiLockCount = 0;
            m_DeadIndexBlocks = new ULStack();

            m_pFlexErr = new FlexAPIError(m_ErrInfo);
            m_iCount++;
        }


        /// <summary>
        /// Only adjusts the instance count and does not close the file, so Dispose or Close must
        /// run for dirty headers to reach the disk.
        /// </summary>
        ~FlexArea()
        {
            m_iCount--;
        }

        public FileStream FileHandle
        {
            get
            {
                return m_hFileHandle;
            }
        }

        public UInt16 BlockSize
        {
            get
            {
                return m_uiBlockSize;
            }
        }

        internal ULStack DeadIndexBlocks
        {
            get
            {
                return m_DeadIndexBlocks;
            }
        }




        /////////////////////////////////////////////////////////////////////////////
        //                   THIS IS THE BEGIN / END LOCKING CALLS                 //
        //                    for a file when doing put/get/delete                 //
        /////////////////////////////////////////////////////////////////////////////
        //Used for other locks
        public bool _Lock(int iOffSet, int iLength)
        {
            // Tries to lock the range and, on failure, busy-waits LOCK_RETRY_DELAY milliseconds
            // between attempts until the tick count passes the retry end. A success adds one to
            // m_uiLockCount; RootLock takes that one back for its own range.
            bool bSucceeded = true;
            int iStart, iRetrystart, iRetryEnd;
            bool bLocked;

            iStart = Environment.TickCount;
            // The retry window is measured in Environment.TickCount milliseconds from the first
            // attempt.
            iRetryEnd = iStart + Convert.ToInt32(180);


            do
            {
                bLocked = false;
       
                try
                { 
                    // FileStream.Lock throws when an overlapping range is already locked, and the
                    // catch turns that into another attempt.
                    m_hFileHandle.Lock(iOffSet, iLength);
                    bLocked = true;
                } 
                catch
                {
                    bLocked = false;
                }
                    
                if (bLocked)
                {
                    m_uiLockCount++;
                    return bSucceeded;
                }


                iRetrystart = Environment.TickCount;
                // Environment.TickCount can drop below the start value when it wraps. In that case
                // the end value is shifted and the start reset so that the loop still ends.
                if (iRetrystart < iStart)
                {
                    iRetryEnd -= 1555200;
                    iStart = 0;
                }


                iRetrystart += LOCK_RETRY_DELAY;


                // Spins until the delay has passed; the thread is not put to sleep.
                do
                {
                } while (Environment.TickCount < iRetrystart);

            } while (iRetrystart < iRetryEnd);


            bSucceeded = false;
            // Once the window has run out, the failure is recorded against E_BEGIN and false is
            // returned with the lock count unchanged.
            Error(FLEX_ERR.ERR_LOCKFAILED, FLEXAPI_ERR.E_LOCK_FAILED, FLEXAPI_ERR.E_BEGIN);
            
            return bSucceeded;
        }


        /// <summary>
        /// Enters a read/write section. In shared mode, the outermost call locks byte 0 through
        /// _Lock, which raises the count to 1. When asked, it then rereads the fox and extension
        /// headers and clears both index disk caches, because another process may have changed the
        /// file since the last section. Nested or unshared calls only add one to the count. Each
        /// successful call must be matched by End.
        /// </summary>
        private bool Begin(bool bRefreshHeaders)
        {
            bool bResult = true;

            if (m_bShared)
            {
                if (m_uiLockCount == 0)
                {
                    bResult = _Lock(0, 1);


                    if (bResult)
                    {
                        if (bRefreshHeaders)
                        {
                            bool bIsFlex2Format = false;
                            ReadFoxHeader(ref bIsFlex2Format);
                            if (m_bIsAFlexFile)
                            {
                                if (ReadFlexHeader())
                                {
                                    // A fox block size of 0 means the size was below 32 and was
                                    // stored in AltBlockSize by WriteNewHeaders.
                                    if (m_uiBlockSize == 0)
                                        m_uiBlockSize = m_FlexHeader.AltBlockSize;
                                    // Cached index nodes may no longer match the file after
                                    // another writer, so they are dropped.
                                    LocIndex.DiskCache.Clear();
                                    LenIndex.DiskCache.Clear();
                                }
                                else
                                {
                                    Error(FLEX_ERR.ERR_READ, FLEXAPI_ERR.E_READ_FAILED, FLEXAPI_ERR.E_BEGIN);
                                }
                            }
                        }
                    }
                }
                else
                {
                    m_uiLockCount++;
                }
            }
            else
            {
                m_uiLockCount++;
            }


            return bResult;
        }

        /// <summary>
        /// Returns the padding that brings a length up to the next multiple of the block size. With
        /// 64-byte blocks, 108 gives 20 and 128 gives 0; block sizes of 0 or 1 always give 0.
        /// </summary>
        internal uint CalcBlockRemainder(uint ulDataLength)
        {
            uint blockpad;

            if (m_uiBlockSize > 1)
            {
                blockpad = ulDataLength % m_uiBlockSize;
                if (blockpad > 0)
                {
                    blockpad = m_uiBlockSize - blockpad;
                }
            }
            else
            {
                blockpad = 0;
            }
            return blockpad;
        }



        private bool ConvertFlex2TopToken(ref uint ulpNewTopPtr, ref uint ulpNewFileLen)
        {
            return true;
        }



        /// <summary>
        /// Frees the record that memoinfo names, then frees each block popped from the dead index
        /// stack while it is not empty. In an extension-format file, each freed region is rounded
        /// to whole blocks and merged with a hole directly after it and a hole directly before it.
        /// It is then either cut off the end of the file or marked with an FPT_DELETED token and
        /// entered in both indexes. Returns the record's validtoken, which is also true when its
        /// block number points past the end of file.
        /// </summary>
        private bool DeleteData(DBFMemoInfo memoinfo)
        {
            uint datapos, datalength;
            FPTDataToken dataToken = new FPTDataToken();
            bool validtoken, noWorries;
            FPT_DATATYPES eType;
            bool bReadDeadStack = false;

            validtoken = false;
            noWorries = false;
            datalength = 0;

            while (!noWorries)
            {
                if (bReadDeadStack)
                {
                    datapos = m_DeadIndexBlocks.Pop();
                    // Dead index blocks have no token to read, so their length is taken as the
                    // index node size.
                    datalength = 1018; //the dead index block record length
                }
                else
                {
                    uint blocknumber = memoinfo.BlockNumber;
                    datapos = blocknumber * m_uiBlockSize;
                    // A block number pointing past the end of file counts as already gone: the
                    // result is true but nothing is freed.
                    if (datapos > m_hFileHandle.Length) //corrupt blocknumber
                    {
                        validtoken = true;
                        noWorries = true; //jump out
                    }
                    else if (blocknumber > 0)
                    {
                        // Flex2 records get their length and type through the cached memo info,
                        // while other records read the FPT token at the block start.
                        if (memoinfo.IsFlex2Data)
                        {
                            datalength = GetRawDataLen(memoinfo) + FLEX2DATATOKENLENGTH;
                            eType = GetDataType(memoinfo);
                            validtoken = (eType != FPT_DATATYPES.FPT_ILLEGAL);
                        }
                        else
                        {

                            if (dataToken.Read(m_hFileHandle, datapos))
                            {
                                // The freed length counts the 8-byte token plus the data.
                                datalength = dataToken.Length + FPTDATATOKENLENGTH;
                                eType = dataToken.TokenType;
                                // An already deleted token is not valid, so deleting the same
                                // block twice frees nothing the second time.
                                validtoken = (eType != FPT_DATATYPES.FPT_DELETED && eType != FPT_DATATYPES.FPT_ILLEGAL);
                            }
                        }
                    }
                }

                // Plain FPT files only have their token checked; merging and hole tracking need
                // the indexes of an extension-format file.
                if (validtoken && m_bIsAFlexFile && (!noWorries))
                {
                    //First see whether there happens to be a hole exactly
                       //following the data we are about to delete, and
                       //incorporate it (but of course only if we have FFLEX)

                    datalength = RoundUpToBlockSize(datalength);

                    // Worked example with 64-byte blocks: a 100-byte record at block 10 starts at
                    // 640, and its 108 bytes round up to 128. A 64-byte hole at 768 lies right
                    // after it, so the region grows to 192 bytes and that hole leaves both
                    // indexes.
                    if (LocIndex.SeekSoft(datapos) && LocIndex.GetPos() == datapos + datalength)
                    {
                        if (LenIndex.Seek(LocIndex.GetLen(), LocIndex.GetPos()))
                        {
                            datalength += LocIndex.GetLen();
                            if ((!LenIndex.Delete()) || (!LocIndex.Delete()))
                                AbandonIndexes();
                            INDEXTEST();
                        }
                        else
                            AbandonIndexes();
                    }

                    //Then see if there happens to be a hole preceding the
                    //block we are about to delete
                    if (LocIndex.SeekPrevious(datapos) && LocIndex.GetPos() + LocIndex.GetLen() == datapos)
                    {
               
                        // A hole ending exactly at datapos, say one at 512 of length 128, becomes
                        // the new start. In the example above this gives a region at 512 of 320
                        // bytes.
                        datapos = LocIndex.GetPos();
                        datalength += LocIndex.GetLen();
                        // Positions LenIndex on the same hole so that the Delete calls below
                        // remove its entry from both indexes.
                        LenIndex.Seek(LocIndex.GetLen(), LocIndex.GetPos());

                        if ((!LenIndex.Delete()) || (!LocIndex.Delete()))
                            AbandonIndexes();

                        INDEXTEST();
                    }


                    // If the merged region reaches the end of used space, the stream is truncated
                    // at datapos and the next free block becomes datapos divided by the block
                    // size, so no hole is recorded.
                    if (datapos + datalength == FPTNextFreeBlock * m_uiBlockSize)
                    {
                        m_hFileHandle.SetLength(datapos);
                        SetNewFileLength(datapos);
                    }
                    else
                    {
                        // Otherwise the region becomes one deleted record whose token length
                        // excludes the 8-byte token. Zero bytes follow the token, and the region
                        // is entered in both indexes under its full length.
                        dataToken.TokenType = FPT_DATATYPES.FPT_DELETED;
                        dataToken.Length = datalength - FPTDATATOKENLENGTH;
                        if (dataToken.Write(m_hFileHandle, datapos))
                        {
                            // Relies on the token write leaving the stream just after the token,
                            // so the blanking covers the data area.
                            FileBlank(datalength - FPTDATATOKENLENGTH, 0);
                            INDEXTEST();
                            if ((!LocIndex.Insert(datapos, datalength)) || (!LenIndex.Insert(datalength, datapos)))
                                AbandonIndexes();

                            INDEXTEST();
                        }
                    }
                }

                // A valid delete also drains the dead index stack, one block per pass of the loop.
                if (validtoken && m_DeadIndexBlocks.Count > 0)
                {
                    bReadDeadStack = true;
                }
                else
                {
                    noWorries = true;
                }
            }
            return validtoken;
        }

        /// <summary>
        /// Leaves a section opened by Begin. bUpdated marks the extension header dirty on an
        /// extension-format file. The call that finds the count at 1 writes the dirty headers,
        /// releases the byte-0 lock in shared mode and sets the count to 0; deeper calls only
        /// decrement the count.
        /// </summary>
        private void End(bool bUpdated)
        {

            if (bUpdated)
            {
                if (m_bIsAFlexFile)
                {
                    m_bHotFlexHeader = true;
                }
            }
            if (m_uiLockCount == 1)
            {
                if (m_bHotFoxHeader)
                {
                    WriteFoxHeader();
                }


                if (m_bHotFlexHeader && m_bIsAFlexFile)
                {
                    WriteFlexHeader();
                }
                if (m_bShared && m_hFileHandle != null)
                {
                    m_hFileHandle.Unlock(0, 1);
                }



                m_uiLockCount = 0;
            }
            else
            {
                m_uiLockCount--;
            }

        }

        /// <summary>
        /// Reads into the start of buffer from the stream's current position; an IOException is
        /// recorded and gives false.
        /// </summary>
        public bool Read(byte[] buffer, uint uiLen)
        {
            bool bResult = true;
            try
            {
                m_hFileHandle.Read(buffer, 0, (int)uiLen);
            }
            catch (IOException e)
            {
                Error(FLEX_ERR.ERR_READ, FLEXAPI_ERR.E_READ_FAILED, FLEXAPI_ERR.E_READ_FAILED, e);
                bResult = false;
            }
            return (bResult);
        }

        /// <summary>
        /// Writes at the current position and flushes the stream after every call; an IOException
        /// is recorded and gives false.
        /// </summary>
        public bool Write(byte[] buffer, uint uiLen)
        {
            bool bResult = true;
            try
            {
                m_hFileHandle.Write(buffer, 0, (int)uiLen);
                m_hFileHandle.Flush();
            }
            catch (IOException e)
            {
                Error(FLEX_ERR.ERR_WRITE, FLEXAPI_ERR.E_WRITE_FAILED, FLEXAPI_ERR.E_WRITE_FAILED, e);
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Writes lLength bytes at the current position: lLength - 1 zero bytes followed by one
        /// cFiller byte. With 20 bytes of padding, only the last byte is the filler. A length of 0
        /// or less writes nothing and returns true.
        /// </summary>
        internal bool VirtualFileBlank(Int64 lLength, byte cFiller)
        {
            bool bResult;


            Byte[] cSpaces;

            if (lLength > 0)
            {
                try
                {
                    cSpaces = new Byte[lLength - 1];

                    m_hFileHandle.Write(cSpaces, 0, (int)lLength - 1);
                    m_hFileHandle.WriteByte(cFiller);
                    bResult = true;
                }
                catch (IOException e)
                {
                    Error(FLEX_ERR.ERR_WRITE, FLEXAPI_ERR.E_WRITE_FAILED, FLEXAPI_ERR.E_FILEBLANK, e);
                    bResult = false;
                }
            }
            else
                bResult = true;

            return bResult;
        }

        /// <summary>
        /// Writes ulLength copies of cFiller, or zeros when cFiller is 0, at the current position
        /// in chunks of at most MAX_TRANSFER_BUFFER_SIZE bytes. For example, 25000 bytes go out as
        /// 10240, 10240 and 4520. Stops at the first IOException and returns false.
        /// </summary>
        internal bool FileBlank(uint ulLength, byte cFiller) //byte cFiller=0 if none
        {
            bool bResult = true;
            byte[] cSpaces;

            int buflen = (int)(ulLength > MAX_TRANSFER_BUFFER_SIZE ? MAX_TRANSFER_BUFFER_SIZE : ulLength);
                

           
            if (buflen > 0)
            {

                cSpaces = new byte[buflen];

                if (cFiller != 0)
                {
                    for (uint m = 0; m < buflen; m++)
                        cSpaces[m] = cFiller;
                }

                do
                {
                    try
                    {
                        m_hFileHandle.Write(cSpaces, 0, buflen);
                        ulLength -= (UInt32)buflen;

                        buflen = (int)(ulLength > MAX_TRANSFER_BUFFER_SIZE ? MAX_TRANSFER_BUFFER_SIZE : ulLength);
                    }
                    catch (IOException e)
                    {
                        Error(FLEX_ERR.ERR_WRITE, FLEXAPI_ERR.E_WRITE_FAILED, FLEXAPI_ERR.E_FILEBLANK, e);
                        bResult = false;
                        break;
                    }
                } while (buflen > 0);

            }
            return bResult;
        }

        /// <summary>
        /// Writes fresh headers over the start of the attached stream and sets the in-memory block
        /// size and next free block. With the default 64-byte blocks, the 1024 header bytes are
        /// already block-aligned, so the next free block is 16; with 1-byte blocks it is 1024.
        /// </summary>
        internal bool WriteNewHeaders(UInt16 uiBlkSize, bool bConvertFlex2Header)
        {
            bool bResult;
            uint ulNewTopPtr, ulNewFileLen, ulNewNextFree = 0;
            bResult = true;

            if (uiBlkSize == 0)
            {
                uiBlkSize = m_uiDefaultBlockSize;
            }
            m_uiBlockSize = uiBlkSize;
            // Data may start only after both 512-byte headers, rounded up so that it begins on a
            // block boundary.
            ulNewFileLen = RoundUpToBlockSize(FLEX_HEADER_OFFSET + FLEX_HEADER_SIZE);
            m_ulNextFreeBlock = ulNewFileLen / m_uiBlockSize;
            ulNewTopPtr = 0;

            if (bConvertFlex2Header)
            {
                bResult = ConvertFlex2TopToken(ref ulNewTopPtr, ref ulNewNextFree);
            }

            if (bResult)
            {
                m_hFileHandle.Seek(0, SeekOrigin.Begin);
                // Zero-fills the whole header area before the two headers themselves are written
                // into it.
                bResult = FileBlank(ulNewFileLen, 0);
            }

            if (bResult)
            {
                m_FoxHeader.Clear();


                // Sizes of 32 or more go into the fox header. Smaller sizes leave that field 0 and
                // are stored as AltBlockSize below, which Open and Begin read back when the fox
                // value is 0.
                if (m_uiBlockSize >= MIN_FOXPRO_BLOCKSIZE)
                {
                    m_FoxHeader.BlockSize = m_uiBlockSize;
                }
                m_FoxHeader.NextFreeBlock = m_ulNextFreeBlock;
                m_FoxHeader.Write(m_hFileHandle);

            }

            if (bResult)
            {
                m_FlexHeader.Clear();
                m_FlexHeader.VersionMajor = VERSION_MAJOR;
                m_FlexHeader.VersionMinor = VERSION_MINOR;
                m_FlexHeader.RootPtr = ulNewTopPtr;

                //Write the flex  block size if block size is too small for foxpro reader
                if (m_uiBlockSize < MIN_FOXPRO_BLOCKSIZE)
                {
                    m_FlexHeader.AltBlockSize = m_uiBlockSize;
                }

                bResult = WriteFlexHeader();

            }


            if (bResult)
            {
                // In the converting path, the next free value returned by ConvertFlex2TopToken
                // replaces the one computed above, and the fox header is written again.
                if (bConvertFlex2Header)
                {
                    SetNewFileLength(ulNewNextFree);
                    WriteFoxHeader();
                }
            }


            if (!bResult)
            {
                Error(FLEX_ERR.ERR_WRITE, FLEXAPI_ERR.E_WRITE_FAILED, FLEXAPI_ERR.E_WRITENEWHEADERS);
            }


            return bResult;
        }


        /// <summary>
        /// Loads the 512 bytes at offset 512 into m_FlexHeader. A failed read is recorded only when
        /// the file is long enough to hold both headers.
        /// </summary>
        internal bool ReadFlexHeader()
        {
            bool bResult;

            bResult = m_FlexHeader.Read(m_hFileHandle);
            if ((!bResult) && m_hFileHandle.Length >= (512 + 512))
            {
                Error(FLEX_ERR.ERR_READ, FLEXAPI_ERR.E_READ_FAILED, FLEXAPI_ERR.E_READFLEXHEADER);
            }

            return true;
        }

        
        /// <summary>
        /// Loads the first 512 bytes into m_FoxHeader and sets the block size and next free block
        /// from them. A stored next free value of 64220 selects the Flex2 layout instead: the block
        /// size becomes 1 and the next free value becomes the file length, so block numbers are
        /// byte offsets.
        /// </summary>
        internal bool ReadFoxHeader(ref bool bpIsFlex2Format) //Read the veritical block size/nextblock header
        {
            bool bResult;


            bResult = m_FoxHeader.Read(m_hFileHandle);


            if (!bResult)
            {
                bpIsFlex2Format = false;
            }
            else if (m_FoxHeader.NextFreeBlock == 64220)
            {
                m_ulNextFreeBlock = (uint)m_hFileHandle.Length;
                m_uiBlockSize = 1;
                bpIsFlex2Format = true;
            }
            else
            {
                m_ulNextFreeBlock = m_FoxHeader.NextFreeBlock;
                m_uiBlockSize = m_FoxHeader.BlockSize;
                bpIsFlex2Format = false;
            }

            return bResult;
        }

        /// <summary>
        /// Writes the extension header at offset 512. The dirty flag is cleared only on success, so
        /// a later End, Flush or Close tries again.
        /// </summary>
        internal bool WriteFlexHeader()
        {
            bool bResult;

            bResult =  m_FlexHeader.Write(m_hFileHandle);

            if (bResult)
            {
                m_bHotFlexHeader = false;
            }
            else
            {
                Error(FLEX_ERR.ERR_WRITE, FLEXAPI_ERR.E_WRITE_FAILED, FLEXAPI_ERR.E_WRITEFLEXHEADER);
            }

            return bResult;
        }

        /// <summary>
        /// Copies m_ulNextFreeBlock into the fox header before writing it, so the current end of
        /// used space reaches the disk.
        /// </summary>
        internal bool WriteFoxHeader()
        {
            bool bResult;
            m_FoxHeader.NextFreeBlock = m_ulNextFreeBlock;

            bResult =  m_FoxHeader.Write(m_hFileHandle);

            if (bResult)
            {
                m_bHotFoxHeader = false;
            }

            return bResult;
        }










        /// <summary>
        /// Drops both free-space indexes and the dead index stack and sets IndexHosed in the
        /// extension header, which End(true) then writes. It is called wherever an insert into or
        /// delete from either index fails.
        /// </summary>
        public void AbandonIndexes()
        {

            if (Begin(true) == true)
            {
                LenIndex.KillIndex();

                LocIndex.KillIndex();

                DeadIndexBlocks.Reset();

                m_FlexHeader.IndexHosed = true;
                m_bHotFlexHeader = true;

                End(true);

            }
        }




        public void ClearErrorInfo()
        {
            m_pFlexErr.Reset();
        }

        /// <summary>
        /// Calls Close only while a file is attached; Close sets the handle to null, so a second
        /// call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_hFileHandle != null)
            {
                Close();
            }
        }

        /// <summary>
        /// Shuts down the indexes of an extension-format file, writes the dirty headers and closes
        /// the stream. In shared mode it locks and unlocks byte 0 once before closing and ignores
        /// an IOException there. Any other exception is recorded rather than thrown.
        /// </summary>
        public void Close()
        {
            try
            {
                
                if (m_bIsAFlexFile)
                {
                    LenIndex.DeInit();
                    LocIndex.DeInit();

                }

                if (m_bHotFoxHeader)
                {
                    WriteFoxHeader();
                }

                if (m_bHotFlexHeader && m_bIsAFlexFile)
                {
                    WriteFlexHeader();
                }
                
                if (m_hFileHandle != null)
                {
                    if (m_bShared)
                    {
                        try
                        {
                            m_hFileHandle.Lock(0, 1);
                            m_hFileHandle.Unlock(0, 1);
                        }
                        catch (IOException) { }
                    }

                    m_hFileHandle.Close();
                    m_hFileHandle = null;
                }
            }
            catch (Exception e)
            {
                Error(FLEX_ERR.ERR_WRITE, FLEXAPI_ERR.E_CLOSE, FLEXAPI_ERR.E_CLOSE, e);
            }
        }

        /// <summary>
        /// PUTDATAPROC used by CopyData: lpUserData is the source area, whose stream CopyData has
        /// already placed on the record's data. It copies uiDataLength bytes in chunks of at most
        /// 10240 from the source's current position to the destination's, and records a failure on
        /// either side in the destination area.
        /// </summary>
        private static bool CopyDataProc(FlexArea DestArea, uint uiDataLength, object lpUserData)
        {
            byte[] cpTempBuff;
            uint iToRead, bufferlen;
            bool bResult;
            FlexArea lpSource;

            lpSource = (FlexArea)lpUserData;
            bResult = true;

            iToRead = MAX_TRANSFER_BUFFER_SIZE;
            if (iToRead > uiDataLength)
                iToRead = uiDataLength;

            cpTempBuff = new byte[iToRead];

            while (bResult && uiDataLength > 0)
            {
                bufferlen = iToRead;
                if (uiDataLength < bufferlen)
                    bufferlen = uiDataLength;

                bResult = lpSource.Read(cpTempBuff, bufferlen);
                if (bResult)
                {
                    bResult = DestArea.Write(cpTempBuff, bufferlen);
                    uiDataLength -= bufferlen;
                    if (!bResult)
                    {
                        DestArea.FlexError.SetError(FLEX_ERR.ERR_WRITE, FLEXAPI_ERR.E_WRITE_FAILED, FLEXAPI_ERR.E_COPYDATAPROC);

                    }
                }
                else
                {
                    DestArea.FlexError.SetError(FLEX_ERR.ERR_READ, FLEXAPI_ERR.E_READ_FAILED, FLEXAPI_ERR.E_COPYDATAPROC);
                }

            }

            return bResult;
        }


        /// <summary>
        /// Copies one record into lpDestination as a new record of the same type and returns the
        /// new block number, or 0 when the source has no data. Records of length 0 are still copied
        /// when their type is FPT_TRUE or FPT_FALSE, because the type alone carries their value.
        /// </summary>
        public uint CopyData(DBFMemoInfo memoinfo, FlexArea lpDestination)
        {
            uint rawlen, newblock;
            DBFMemoInfo destMemoInfo = new DBFMemoInfo();

            rawlen = GetRawDataLen(memoinfo);
            if (rawlen > 0 || memoinfo.DataType == FPT_DATATYPES.FPT_TRUE || memoinfo.DataType == FPT_DATATYPES.FPT_FALSE)
            {

                m_hFileHandle.Seek(GetDataPos(memoinfo), SeekOrigin.Begin);
                // Marks the destination memo info as holding no data before the destination's
                // PutData writes the record.
                destMemoInfo.SetNoData();
                newblock = lpDestination.PutData(rawlen, memoinfo.DataType, destMemoInfo, CopyDataProc, this, false);
            }
            else
            {
                newblock = 0;
            }


            return newblock;
        }

        public uint CopyData(uint ulBlockNumber, FlexArea lpDestination)
        {
            DBFMemoInfo memoinfo = new DBFMemoInfo(ulBlockNumber);

            return CopyData(memoinfo, lpDestination);
        }



        /// <summary>
        /// Creates or overwrites the file with no sharing allowed and writes empty headers, then
        /// closes it again. Open must follow before any data call. Any exception is recorded and
        /// gives false.
        /// </summary>
        public bool Create(string lpszFName, UInt16 uiBlkSize)
        {
            bool bResult = false;

            try
            {
                FileStream hFile = new FileStream(lpszFName, FileMode.Create, FileAccess.ReadWrite,
                                FileShare.None, 4096, FileOptions.RandomAccess);



                if (hFile == null)
                {
                    m_pszFileName = lpszFName;
                    Error(FLEX_ERR.ERR_CREATE, FLEXAPI_ERR.E_CREATE_FAILED, FLEXAPI_ERR.E_CREATE);
                    bResult = false;

                }
                else
                {
                    bResult = Create(hFile, uiBlkSize);
                    hFile.Close();

                }

            }
            catch (Exception e)
            {
                Error(FLEX_ERR.ERR_CREATE, FLEXAPI_ERR.E_CREATE_FAILED, FLEXAPI_ERR.E_CREATE, e);
                bResult = false;
            }
            return (bResult);

        }

        /// <summary>
        /// Writes headers onto a stream the caller owns, then sets the handle back to null, so the
        /// area stays without a file and the caller keeps the stream.
        /// </summary>
        public bool Create(FileStream hFile, UInt16 uiBlkSize)
        {
            m_hFileHandle = hFile;
            bool bResult = WriteNewHeaders(uiBlkSize, false);
            m_hFileHandle = null;
            return bResult;
        }


        /// <summary>
        /// Frees the record named by memoinfo inside a Begin/End section, and End runs even if
        /// DeleteData throws. An empty memo returns true without touching the file. With no file
        /// attached or a read-only file, an error is recorded and the result is false.
        /// </summary>
        public bool Delete(DBFMemoInfo memoinfo)
        {
            bool bResult = false;

            try
            {
                if (m_hFileHandle == null)
                {
                    Error(FLEX_ERR.ERR_NOTABLE, FLEXAPI_ERR.E_NO_OPEN_DBV, FLEXAPI_ERR.E_DELETE);
                }
                else if (m_bReadonly)
                {
                    //Attempted write access to read-only file - operation cancelled
                    Error(FLEX_ERR.ERR_READONLY, FLEXAPI_ERR.E_READONLY, FLEXAPI_ERR.E_DELETE);
                }
                else if (memoinfo.NoData) //Zero Length memo.
                {
                    bResult = true;
                }
                else if (Begin(true))
                {
                    try
                    {
                    bResult = DeleteData(memoinfo);
                    }
                    finally
                    {
                    End(true);
                    }
                }

            }
            catch (Exception e)
            {
                Error(FLEX_ERR.ERR_WRITE, FLEXAPI_ERR.E_DELETE, FLEXAPI_ERR.E_DELETE, e);
            }

            return bResult;
        }


        public bool Delete(UInt32 ulBlockNumber)
        {
            DBFMemoInfo memoinfo = new DBFMemoInfo(ulBlockNumber);

            return Delete(memoinfo);
        }

        /// <summary>
        /// Every Error overload forwards to m_pFlexErr, which IsError and FlexError expose.
        /// </summary>
        private void Error(FLEXAPI_ERR eErrFunc)
        {
            m_pFlexErr.SetError(eErrFunc, "No Message");
        }

        private void Error(FLEXAPI_ERR eErrFunc, string cpMsg)
        {
            m_pFlexErr.SetError(eErrFunc, cpMsg);
        }

        public void Error(FLEX_ERR eGenCode, FLEXAPI_ERR eFlexErrNo, FLEXAPI_ERR eErrFunc, Exception e)
        {
            m_pFlexErr.SetError(eGenCode, eFlexErrNo, eErrFunc, e);
        }

        public void Error(FLEX_ERR eGenCode, FLEXAPI_ERR eErrNo, FLEXAPI_ERR eErrFunc)
        {
            m_pFlexErr.SetError(eGenCode, eErrNo, eErrFunc);
        }



        /// <summary>
        /// Writes the dirty headers before flushing, so the disk holds the current block counts and
        /// index roots. Needs an attached file.
        /// </summary>
        public void Flush()
        {
            if (m_bHotFoxHeader)
                WriteFoxHeader();
            if (m_bHotFlexHeader && m_bIsAFlexFile)
                WriteFlexHeader();
            m_hFileHandle.Flush();
        }

        private uint GetBlockSize()
        {
            return m_uiBlockSize;
        }

        /// <summary>
        /// Always reports COMP_DEFAULT.
        /// </summary>
        public COMPTYPE CompMode
        {
            get
            {
                return COMPTYPE.COMP_DEFAULT;
            }
        }



        /// <summary>
        /// Returns a record's data length, reading its token only when memoInfo's DataLen is
        /// UnknownDataLen and the memo is not empty; otherwise the cached value comes back unread.
        /// A successful read caches the raw length, length and type in memoInfo for later calls.
        /// </summary>
        public uint GetDataLen(DBFMemoInfo memoInfo)
        {
            Flex2DataToken dataToken1 = new Flex2DataToken();
            FPTDataToken dataToken = new FPTDataToken();
            uint rawlen, datalen;
            FPT_DATATYPES eType = FPT_DATATYPES.FPT_NODATA;



            datalen = memoInfo.DataLen;
            if ((datalen == UnknownDataLen) && (!memoInfo.NoData)) //Not a zero length memo.
            {
                rawlen = UnknownDataLen;
                if (m_hFileHandle == null)
                {
                    Error(FLEX_ERR.ERR_NOTABLE, FLEXAPI_ERR.E_NO_OPEN_DBV, FLEXAPI_ERR.E_GETDATALEN);
                }
                else if (memoInfo.IsFlex2Data)
                {
                    // Flex2 tokens are read at the block start through a separate token class.
                    m_hFileHandle.Seek(GetDataHeaderPos(memoInfo), SeekOrigin.Begin);
                    if (dataToken1.Read(m_hFileHandle))
                    {
                        if (dataToken1.Type == Flex2_CompCharacter)
                        {
                            Error(FLEX_ERR.ERR_UNSUPPORTED, FLEXAPI_ERR.E_COMPTYPE_NOT_SUP, FLEXAPI_ERR.E_GETDATALEN);
                        }
                        else if (dataToken1.Type == Flex2_Global_array)
                        {
                            //NEEDS TO RETURN TO THE CALLING AS UNKNOWN DATA LENGTH in this case.
                        }
                        else
                        {
                            datalen = dataToken1.DataLength;
                            rawlen = datalen;
                            eType = Flex2TypeToNewType(dataToken1.Type);
                        }
                        // The memo info is updated even on the branches above that leave both
                        // lengths at UnknownDataLen.
                        memoInfo.RawDataLen = rawlen;
                        memoInfo.DataLen = datalen;
                        memoInfo.DataType = eType;
                    }
                    else
                    {
                        Error(FLEX_ERR.ERR_READ, FLEXAPI_ERR.E_READ_FAILED, FLEXAPI_ERR.E_GETDATALEN);
                    }


                }
                else if (dataToken.Read(m_hFileHandle, GetDataHeaderPos(memoInfo)))
                {
                    eType = dataToken.TokenType;
                    if (eType == FPT_DATATYPES.FPT_COMP_CHAR)
                        Error(FLEX_ERR.ERR_UNSUPPORTED, FLEXAPI_ERR.E_COMPTYPE_NOT_SUP, FLEXAPI_ERR.E_GETDATALEN);
                    else
                    {
                        // For both array types the lengths stay at UnknownDataLen, while the token
                        // type is still stored below.
                        if (eType != FPT_DATATYPES.FPT_16BIT_ARRAY
                            && eType != FPT_DATATYPES.FPT_32BIT_ARRAY)
                        {
                            datalen = dataToken.Length;
                            rawlen = datalen;
                            eType = dataToken.TokenType;
                        }
                    }
                    memoInfo.RawDataLen = rawlen;
                    memoInfo.DataLen = datalen;
                    memoInfo.DataType = eType;


                }
                else
                {
                    Error(FLEX_ERR.ERR_READ, FLEXAPI_ERR.E_READ_FAILED, FLEXAPI_ERR.E_GETDATALEN);
                }

            }
            return (memoInfo.DataLen); //may be 0 for a bad memo
        }

        public uint GetDataLen(uint ulBlockNumber)
        {
            DBFMemoInfo memoinfo = new DBFMemoInfo(ulBlockNumber);
            return GetDataLen(memoinfo);
        }

        /// <summary>
        /// Byte position of the first data byte: the block start plus the 8-byte token. With
        /// 64-byte blocks, block 16 gives 1024 + 8 = 1032.
        /// </summary>
        public uint GetDataPos(DBFMemoInfo memoinfo)
        {
            return memoinfo.BlockNumber * m_uiBlockSize
               + (uint)(memoinfo.IsFlex2Data ? FLEX2DATATOKENLENGTH : FPTDATATOKENLENGTH);
        }
        public uint GetDataPos(uint ulBlockNumber)
        {
            DBFMemoInfo memoinfo = new DBFMemoInfo(ulBlockNumber);
            return GetDataPos(memoinfo);
        }



        /// <summary>
        /// Byte position of the record's token, which begins at the block start.
        /// </summary>
        public uint GetDataHeaderPos(DBFMemoInfo memoinfo)
        {
            return memoinfo.BlockNumber * m_uiBlockSize;
        }
        public uint GetDataHeaderPos(uint ulBlockNumber)
        {
            DBFMemoInfo memoinfo = new DBFMemoInfo(ulBlockNumber);
            return GetDataHeaderPos(memoinfo);
        }

        /// <summary>
        /// A DataType of 0 means the type is not known yet. DataLen is reset to UnknownDataLen to
        /// force GetDataLen to read the token, which fills DataType.
        /// </summary>
        public FPT_DATATYPES GetDataType(DBFMemoInfo memoInfo)
        {
            FPT_DATATYPES dtDataType;



            dtDataType = memoInfo.DataType;

            if (dtDataType == 0)
            {
                memoInfo.DataLen = UnknownDataLen;
                GetDataLen(memoInfo);
                dtDataType = memoInfo.DataType;
            }
            return (dtDataType);
        }

        public FPT_DATATYPES GetDataType(uint ulBlockNumber)
        {
            DBFMemoInfo memoinfo = new DBFMemoInfo(ulBlockNumber);
            return GetDataType(memoinfo);
        }


        public void ResetFlexError()
        {
            m_pFlexErr.Reset();
        }

        public FlexAPIError FlexError
        {
            get
            {
                return m_pFlexErr;
            }
            
        }
        /// <summary>
        /// Next free block in block units, as last read from the fox header or set by
        /// SetNewFileLength.
        /// </summary>
        public uint FPTNextFreeBlock
        {
            get
            {
                return m_ulNextFreeBlock;
            }
        }

        public string FileName
        {
            get
            {
                return m_pszFileName;
            }
        }

        /// <summary>
        /// The setter marks the extension header dirty, so the next End, Flush or Close writes the
        /// new root.
        /// </summary>
        public UInt32 LenIndexRoot
        {
            get
            {
                return m_FlexHeader.LenIndexRoot;
            }
            set
            {
                m_FlexHeader.LenIndexRoot = value;
                m_bHotFlexHeader = true;
            }
        }

        public UInt32 LocIndexRoot
        {
            get
            {
                return m_FlexHeader.LocIndexRoot;
            }
            set
            {
                m_FlexHeader.LocIndexRoot = value;
                m_bHotFlexHeader = true;
            }
        }

        /// <summary>
        /// Returns the cached raw length. When it is UnknownDataLen, it forces GetDataLen to read
        /// the token and returns what that call left in RawDataLen.
        /// </summary>
        public uint GetRawDataLen(DBFMemoInfo memoInfo)
        {
            uint rawlen;

            rawlen = memoInfo.RawDataLen;

            if (rawlen == UnknownDataLen)
            {
                memoInfo.DataLen = UnknownDataLen;
                GetDataLen(memoInfo);
                rawlen = memoInfo.RawDataLen;
            }
            return rawlen;
        }

        public bool IsError
        {
        	get 
        	{ 
        		return m_pFlexErr.IsError;
        	}        	
           
        }

        /// <summary>
        /// Set only when Open finds a Flex2-format file that it does not convert.
        /// </summary>
        public bool IsAFlex2File
        {
            get 
        	{ 
        			return m_bIsAFlex2File;
        	}        	
        }
        
        
        /// <summary>
        /// True when the extension header's signature matched at Open, and after a successful Zap.
        /// </summary>
        public bool IsAFlexFile
        {
            get 
        	{ 
        			return m_bIsAFlexFile;
        	}        	
        }
        
        /// <summary>
        /// Current Begin nesting depth; 0 outside any section.
        /// </summary>
        public uint LockCount
        {
            get
            {
                return m_uiLockCount;
            }
        }

        /// <summary>
        /// Reading this property calls Begin(true), so in shared mode it takes the byte-0 lock.
        /// Each true result must be matched by UnLockIfShared.
        /// </summary>
        public bool LockIfShared
        {
            get
            {
               return Begin(true);
            }
        } 	





        
        /// <summary>
        /// Attaches the caller's stream and reads the headers inside a Begin(false)/End(false)
        /// section, with the shared and read-only flags set first because Begin uses them. The file
        /// then takes one of three forms: Flex2, an extension-format file whose indexes are
        /// initialised, or a plain FPT file. On failure the handle is set to null and false is
        /// returned; the file name and alias are kept only on success.
        /// </summary>
        public bool Open(FileStream hFile, string pszFileName, string pszAlias, bool bReadOnly, bool bShared)
        {
            bool bResult = false;
            bool bIsFlex2Format = false;

            m_hFileHandle = hFile;
            m_bShared = bShared;
            m_bReadonly = bReadOnly;
            if (Begin(false))
            {
                bResult = ReadFoxHeader(ref bIsFlex2Format);

                if (!bResult)
                {
                    Close();
                    Error(FLEX_ERR.ERR_READ, FLEXAPI_ERR.E_READ_FAILED, FLEXAPI_ERR.E_OPEN);
                }
                else if (bIsFlex2Format && (!m_bConvertFromFlex2) && (!m_bReadonly))
                {
                    //Foxpro id, DBF document is corrupt
                    Close();
                    // A writable Flex2-format file is refused unless m_bConvertFromFlex2 is set.
                    Error(FLEX_ERR.ERR_CORRUPT, FLEXAPI_ERR.E_CORRUPTION_DETECTED, FLEXAPI_ERR.E_OPEN);
                    bResult = false;
                }
                else
                {

                    if (bIsFlex2Format && (m_bConvertFromFlex2) && (!m_bReadonly))
                    {
                        // Conversion rewrites the headers with 1-byte blocks, and the file is no
                        // longer treated as Flex2.
                        WriteNewHeaders(1, true);
                        bIsFlex2Format = false;
                    }

                    if (bResult)
                    {
                        if (!ReadFlexHeader())
                        {
                            m_bIsAFlexFile = false;
                        }
                        else if (bIsFlex2Format)
                        {
                            // The Flex2 file is opened without indexes. RootPtr, read from offset
                            // 536, supplies the next free position, and the file is not treated as
                            // extension-format.
                            m_bIsAFlex2File = true;

                            m_FlexHeader.Clear();


                            m_FlexHeader.Read(m_hFileHandle);


                            m_ulNextFreeBlock = m_FlexHeader.RootPtr;



                            m_bIsAFlexFile = false;
                        }
                        else
                        {
                            m_bIsAFlexFile = m_FlexHeader.IsFlex;

                            // A fox block size of 0 means the size was below 32 and sits in
                            // AltBlockSize. If that field is also 0, corruption is recorded.
                            if (m_uiBlockSize == 0)
                            {
                                m_uiBlockSize = m_FlexHeader.AltBlockSize;
                                if (m_uiBlockSize == 0)
                                {
                                    Error(FLEX_ERR.ERR_CORRUPT, FLEXAPI_ERR.E_CORRUPTION_DETECTED, FLEXAPI_ERR.E_OPEN);
                                }
                            }

                            if (m_bIsAFlexFile)
                            {
                                LenIndex.Init();
                                LocIndex.Init();
                            }
                        }
                    }
                    

                }

                // Releases the lock taken above without marking anything updated.
                End(false);
            }

            if (bResult)
            {
                m_pszFileName = pszFileName;
                m_pszAlias = pszAlias;
            }
            else
            {
                m_hFileHandle = null;
            }


            return (bResult);
        }

        /// <summary>
        /// Writes a new record of ulDataLength bytes with type dtDataType and returns its block
        /// number, or 0 on any failure. The record is an 8-byte token, then the data that
        /// PutDataProc writes from the stream's current position, then padding to a block boundary.
        /// Space comes from a hole found by LenIndex.SeekSoft in an extension-format file unless
        /// bAppend is set; otherwise from the end of the file. A block named by memoToReplace is
        /// freed after the new record is written.
        /// </summary>
        public uint PutData(
                uint ulDataLength,
                FPT_DATATYPES dtDataType,
                DBFMemoInfo memoToReplace,
                PUTDATAPROC PutDataProc,
                Object lpUserData,
                bool bAppend)
        {

            uint newblock = 0;
            uint newlen1, newpos, newlen, datapad, blockpad;
            bool bResult;
            bool bFound;
            bool mustwritetail;
            FPTDataToken destToken = new FPTDataToken();

            try
            {
                newblock = 0;
                blockpad = 0;
                if (m_hFileHandle == null)
                {
                    //No Header for FlplexFile "memo" database open in a work Area
                    Error(FLEX_ERR.ERR_NOTABLE, FLEXAPI_ERR.E_NO_OPEN_DBV, FLEXAPI_ERR.E_PUTDATA);
                }
                else if (m_bReadonly)
                {
                    //Attempted write access to read-only file - operation cancelled
                    Error(FLEX_ERR.ERR_READONLY, FLEXAPI_ERR.E_READONLY, FLEXAPI_ERR.E_PUTDATA);
                }
                else if (!Functions.IsValidDataType(dtDataType))
                {
                    Error(FLEX_ERR.ERR_BADDATATYPE, FLEXAPI_ERR.E_INVALID_DATA_TYPE, FLEXAPI_ERR.E_PUTDATA);
                }
                else if (Begin(true))
                {
                    try
                    {
                    // Size needed in whole blocks: with 64-byte blocks, 100 data bytes plus the
                    // token make 108, which rounds up to 128.
                    newlen1 = RoundUpToBlockSize(ulDataLength + FPTDATATOKENLENGTH);

                    if (m_bIsAFlexFile && (!bAppend))
                    {
                        //See if we happen to have an existing unused space big enough
                        //to fit our new data (Flex file only)
                        bFound = LenIndex.SeekSoft(newlen1);
                        newpos = LenIndex.GetPos();
                        newlen = LenIndex.GetLen();
                    }
                    else
                    {
                        bFound = false;
                        newpos = 0;
                        newlen = 0;
                    }

                    if (bFound)
                    {
                        datapad = newlen - newlen1;
                        if (datapad > 0 && datapad < 9) //leftover too small to hold a deleted block
                        {
                            // With 1-byte blocks, 100 data bytes need 108. A 112-byte hole would
                            // leave 4 bytes, too few for an 8-byte deleted token, so a hole of at
                            // least 108 + 9 = 117 is sought instead.
                            bFound = LenIndex.SeekSoft(newlen1 + RoundUpToBlockSize(9));
                            newpos = LenIndex.GetPos();
                            newlen = LenIndex.GetLen();
                        }
                    }

                    if (!bFound)
                    {
                        mustwritetail = true;
                        datapad = 0;

                        // With no usable hole, the record goes at the end of the file, and the new
                        // end must later be recorded through SetNewFileLength.
                        newpos = (uint)m_hFileHandle.Seek(0, SeekOrigin.End);
                        // A file that does not end on a block boundary is extended to the next
                        // one, so the block number newpos / m_uiBlockSize stays calvetro.
                        blockpad = newpos % m_uiBlockSize;
                        if (blockpad > 0)
                            newpos = (uint)m_hFileHandle.Seek(m_uiBlockSize - blockpad, SeekOrigin.Current);
                    }
                    else
                    {
                        mustwritetail = false;
                        // The part of the hole beyond newlen1 is split off below as a smaller
                        // hole.
                        datapad = newlen - newlen1;

                        m_hFileHandle.Seek(newpos, SeekOrigin.Begin);
                    }

                    destToken.TokenType = dtDataType;
                    destToken.Length = ulDataLength;
                    // The token is written at the chosen position, so the callback's writes follow
                    // straight after it.
                    bResult = destToken.Write(m_hFileHandle);
                    if (bResult)
                    {
                        if (ulDataLength > 0)
                        {
                            bResult = PutDataProc(this, ulDataLength, lpUserData);
                        }

                        // Padding fills the rest of the last block: 108 bytes with 64-byte blocks
                        // get 20 bytes, the last of them LEFTOVER_DATASPACE_PAD.
                        blockpad = CalcBlockRemainder(ulDataLength + FPTDATATOKENLENGTH);
                        if (bResult && blockpad > 0)
                        {
                            VirtualFileBlank(blockpad, LEFTOVER_DATASPACE_PAD);
                        }
                    }
                    else
                    {
                        Error(FLEX_ERR.ERR_WRITE, FLEXAPI_ERR.E_WRITE_FAILED, FLEXAPI_ERR.E_PUTDATA);
                    }

                    if (bResult)
                    {
                        if (mustwritetail)
                        {
                            // The new end of used space covers the token, data and padding; in the
                            // example that is newpos + 8 + 100 + 20 = newpos + 128.
                            SetNewFileLength(newpos + FPTDATATOKENLENGTH + ulDataLength + blockpad);
                        }
                        else
                        {
                            // The hole just used is looked up in LocIndex by the position and
                            // length on which LenIndex still rests, and both entries are removed.
                            if (LocIndex.Seek(LenIndex.GetPos(), LenIndex.GetLen()))
                            {
                                if ((!LenIndex.Delete()) || (!LocIndex.Delete()))
                                    AbandonIndexes();

                                INDEXTEST();
                            }
                            else
                                AbandonIndexes();
                        }
                        // In the append branch, newpos was moved to a block boundary above, so the
                        // division has no remainder there.
                        newblock = newpos / m_uiBlockSize;
                    }


                    else
                    {
                        newblock = 0;
                    }

                    // The rest of a reused hole starts right after the padded record, at newpos +
                    // newlen1, and becomes a deleted record entered in both indexes. For example,
                    // using 128 bytes of a 256-byte hole leaves a 128-byte hole with a token
                    // length of 120.
                    if (bResult && datapad > 0)
                    {
                        uint datapos;
                        datapos = newpos + FPTDATATOKENLENGTH + ulDataLength + blockpad;
                        destToken.TokenType = FPT_DATATYPES.FPT_DELETED;
                        destToken.Length = datapad - FPTDATATOKENLENGTH;
                        bResult = destToken.Write(m_hFileHandle, datapos);
                        if (!bResult)
                        {
                            Error(FLEX_ERR.ERR_WRITE, FLEXAPI_ERR.E_WRITE_FAILED, FLEXAPI_ERR.E_PUTDATA);
                        }
                        if (bResult)
                        {
                            FileBlank(datapad - FPTDATATOKENLENGTH, 0);
                        }
                        INDEXTEST();

                        if ((!LocIndex.Insert(datapos, datapad)) || (!LenIndex.Insert(datapad, datapos)))
                            AbandonIndexes();

                        INDEXTEST();
                    }

                    // The old record is freed only after the new one has been written, so a
                    // failure before this point leaves the old data in place.
                    if (bResult && memoToReplace.BlockNumber > 0)
                    {
                        if (!DeleteData(memoToReplace))
                        {
                            AbandonIndexes();
                        }
                    }


                    }
                    finally
                    {
                        End(true);
                    }
                }
            }
            catch (Exception e)
            {
                Error(FLEX_ERR.ERR_WRITE, FLEXAPI_ERR.E_PUTDATA, FLEXAPI_ERR.E_PUTDATA, e);
                bResult = false;
            }


            // The stream is flushed whenever a file is attached, even after a failure.
            if (m_hFileHandle != null)
                m_hFileHandle.Flush();
            return newblock;
        }

        /// <summary>
        /// Callback that writes a record's uiDataLength data bytes to DestArea's stream at its
        /// current position, taking the data from lpUserData. Returning false makes PutData fail
        /// and return 0.
        /// </summary>
        public delegate bool PUTDATAPROC(FlexArea DestArea, uint uiDataLength, object lpUserData);

        /// <summary>
        /// Overload that takes the data as a byte array in lpBuffer and writes it through
        /// GenericPutDataProc.
        /// </summary>
        public uint PutData(
                uint ulDataLength,
                FPT_DATATYPES dtDataType,
                DBFMemoInfo memoinfo,
                object lpBuffer,
                bool bAppend
            )
        {
            return PutData(ulDataLength, dtDataType, memoinfo, GenericPutDataProc, lpBuffer, bAppend);
        }

        public uint PutData(
                uint ulDataLength,
                FPT_DATATYPES dtDataType,
                uint ulBlockNumber,
                object lpBuffer,
                bool bAppend
            )
        {
            DBFMemoInfo memoinfo = new DBFMemoInfo(ulBlockNumber);
            return PutData(ulDataLength, dtDataType, memoinfo, GenericPutDataProc, lpBuffer, bAppend);
        }

        public uint PutData(
                uint ulDataLength,
                FPT_DATATYPES dtDataType,
                uint ulBlockNumber,
                PUTDATAPROC PutDataProc,
                object lpUserData,
                bool bAppend
            )
        {
            DBFMemoInfo memoinfo = new DBFMemoInfo(ulBlockNumber);
            return PutData(ulDataLength, dtDataType, memoinfo, PutDataProc, lpUserData, bAppend);
        }

        /// <summary>
        /// Read from the in-memory header, so in shared mode the value is as fresh as the last
        /// Begin(true) or header read.
        /// </summary>
        public uint Root
        {
            get 
            { 
                return m_FlexHeader.RootPtr;
            }        	
        }

        /// <summary>
        /// In shared mode, locks the 4 bytes of RootPtr so that another sharing process cannot lock
        /// the same range at the same time. In exclusive mode it only sets the flag.
        /// </summary>
        public bool RootLock()
        {
            bool bResult;

            if (m_bShared)
            {
                bResult = _Lock(ROOTPTR_OFFSET, 4);
                // The root lock is held apart from the Begin/End nesting count.
                if (bResult)
                    m_uiLockCount--;
                m_bRootLocked = bResult;
            }
            else
            {
                bResult = true;
                m_bRootLocked = true;
            }
            return bResult;
        }

        public bool RootLocked()
        {
            return m_bRootLocked;
        }

        /// <summary>
        /// Refused in shared mode unless RootLock has succeeded; otherwise the new root is written
        /// straight to the extension header on disk.
        /// </summary>
        public bool RootPut(uint ulValue)
        {
            bool bResult;

            if (m_bShared && (!m_bRootLocked))
            {
                bResult = false;
            }
            else
            {
                m_FlexHeader.RootPtr = ulValue;
                bResult = WriteFlexHeader();
            }
            return bResult;
        }

        /// <summary>
        /// Releases the RootPtr range if it was locked in shared mode, and clears the flag in every
        /// case.
        /// </summary>
        public void RootUnlock()
        {
            if (m_bShared && m_bRootLocked)
            {
                m_hFileHandle.Unlock(ROOTPTR_OFFSET, 4);
            }
            m_bRootLocked = false;
        }

        /// <summary>
        /// Rounds up to whole blocks: with 64-byte blocks, 108 becomes 128 and 1024 stays 1024.
        /// Block sizes of 0 or 1 return the value unchanged.
        /// </summary>
        internal uint RoundUpToBlockSize(uint ulSize)
        {
            uint blockpad;
            if (m_uiBlockSize > 1)
            {
                blockpad = ulSize % m_uiBlockSize;
                if (blockpad > 0)
                {
                    ulSize = ulSize + (m_uiBlockSize - blockpad);
                }
            }
            return ulSize;
        }

        /// <summary>
        /// Turns a byte length into a block count by integer division, so a length off a block
        /// boundary is rounded down: 1000 bytes with 64-byte blocks give 15.
        /// </summary>
        internal void SetNewFileLength(uint ulFileSize)
        {
            m_ulNextFreeBlock = ulFileSize / m_uiBlockSize;
            m_bHotFoxHeader = true;
        }


        /// <summary>
        /// Ends a section opened through LockIfShared without marking the headers updated.
        /// </summary>
        public void UnLockIfShared()
        {
            End(false);
        }






        /// <summary>
        /// Empties the file and writes fresh headers with the current block size, after which the
        /// file is treated as extension-format with new empty indexes. Needs exclusive mode; a
        /// shared area records an error and returns false.
        /// </summary>
        public bool Zap()
        {
            bool bResult = false;
            try
            {
                if (m_hFileHandle == null)
                {
                    //No Header for FlplexFile "memo" database open in a work Area
                    Error(FLEX_ERR.ERR_NOTABLE, FLEXAPI_ERR.E_NO_OPEN_DBV, FLEXAPI_ERR.E_ZAP);
                }
                else if (m_bShared)
                {
                    //You must obtain exclusive use to perform this write operation
                    Error(FLEX_ERR.ERR_EXCLREQUIRED, FLEXAPI_ERR.E_LOCK_REQUIRED, FLEXAPI_ERR.E_ZAP);
                }
                else
                {

                    if (m_bIsAFlexFile)
                    {
                        LenIndex.DeInit();
                        LocIndex.DeInit();
                    
                    }
                    m_hFileHandle.Seek(0, SeekOrigin.Begin);
                    m_hFileHandle.SetLength(0);

                    bResult = WriteNewHeaders(m_uiBlockSize, false);

                    if (bResult)
                    {
                        m_bIsAFlexFile = true;
                        LenIndex.Init();
                        LocIndex.Init();
                    }
                }
            }
            catch (Exception e)
            {
                Error(FLEX_ERR.ERR_WRITE, FLEXAPI_ERR.E_ZAP, FLEXAPI_ERR.E_ZAP, e);
                bResult = false;
            }
            return (bResult);
        }






        /// <summary>
        /// Translates a Flex2 token type into the common type set. The two array codes both become
        /// the 16-bit array type, and codes without a case become FPT_ILLEGAL.
        /// </summary>
        internal static FPT_DATATYPES Flex2TypeToNewType(Byte ucFlex2Type)
        {
            FPT_DATATYPES dtType;

            switch (ucFlex2Type)
            {
                case Flex2_Array:
                    dtType = FPT_DATATYPES.FPT_16BIT_ARRAY;
                    break;
                case Flex2_Global_array:
                    dtType = FPT_DATATYPES.FPT_16BIT_ARRAY;
                    break;

                case Flex2_BlankToken:
                case Flex2_Spaces:
                    dtType = FPT_DATATYPES.FPT_EMPTYSTRING;
                    break;
                case Flex2_Character:
                    dtType = FPT_DATATYPES.FPT_CHAR;
                    break;
                case Flex2_CompCharacter:
                    dtType = FPT_DATATYPES.FPT_COMP_CHAR;
                    break;
                case Flex2_Date:
                    dtType = FPT_DATATYPES.FPT_JDATE;
                    break;
                case Flex2_Integer:
                    dtType = FPT_DATATYPES.FPT_SLONG;
                    break;
                case Flex2_Logical:
                    dtType = FPT_DATATYPES.FPT_LOGICAL;
                    break;
                case Flex2_Numeric:
                    dtType = FPT_DATATYPES.FPT_DOUBLE_ITEM;
                    break;
                case Flex2_Object:
                    dtType = FPT_DATATYPES.FPT_CL_OBJECT;
                    break;
                case Flex2_Nil:
                    dtType = FPT_DATATYPES.FPT_NIL;
                    break;
                default:
                    dtType = FPT_DATATYPES.FPT_ILLEGAL;
                    break;
            };

            return dtType;
        }


        /// <summary>
        /// Returns the stream length while leaving the position where it was.
        /// </summary>
        private uint xFLEX_FLENGTH(FileStream fHandle)
        {
            long iOldPos;
            uint iSize;

            iOldPos = fHandle.Seek(0, SeekOrigin.Current);
            iSize = (uint)fHandle.Seek(0, SeekOrigin.End);
            fHandle.Seek(iOldPos, SeekOrigin.Begin);
            return (iSize);
        }


        /// <summary>
        /// Empty hook called before and after index changes.
        /// </summary>
        private void INDEXTEST()
        {
        }


        /// <summary>
        /// Checks both indexes inside a shared-lock section, the length index first. A file that is
        /// not extension-format has no indexes and passes. Returns false if locking fails or either
        /// check fails, and records an error if an exception occurs.
        /// </summary>
        public bool Integrity()
        {
            bool bResult = false;

            try
            {
                if (m_bIsAFlexFile)
                {
                    if (LockIfShared)
                    {
                        try
                        {
                        bResult = LenIndex.Integrity();
                        if (bResult)
                            bResult = LocIndex.Integrity();
                        }
                        finally
                        {
                        UnLockIfShared();
                        }
                    }
                    else
                    {
                        bResult = false;
                    }
                }
                else
                {
                    bResult = true;
                }
            }
            catch (Exception e)
            {
                Error(FLEX_ERR.ERR_CORRUPT, FLEXAPI_ERR.E_INTEGRITY, FLEXAPI_ERR.E_INTEGRITY, e);
            }
            return bResult;
        }

        /// <summary>
        /// Carries arguments into GetMemoDataCallback and its result back out: lStart and uiLength
        /// select the bytes, and locResult receives them.
        /// </summary>
        internal class GetDataInfo
        {
            public Object locResult;
            public Int64 lStart;
            public uint uiLength;
            public FlexAPIError flexErr;
        }

        /// <summary>
        /// GETDATAPROC that returns character, date, numeric and logical data as a byte array in lpInfo.locResult. lStart is
        /// 1-based, a negative value counts back from the end, and 0 means the start. A start
        /// beyond the data in either direction gives an empty array. A uiLength above 0 caps the
        /// byte count. For example, with 10 bytes and lStart = -3, the start becomes 8, which is
        /// offset 7, and 3 bytes remain.
        /// </summary>
        internal static bool GetMemoDataCallback(FlexArea SrcArea, uint uiDataLength, FPT_DATATYPES dtDataType,
            object lpUserData)
        {

            GetDataInfo lpInfo;
            bool bResult = true;

            lpInfo = (GetDataInfo)lpUserData;

            switch (dtDataType)
            {
                case FPT_DATATYPES.FPT_CHAR:
                case FPT_DATATYPES.FPT_OLEOBJECT:
                case FPT_DATATYPES.FPT_32BIT_CHAR:
                case FPT_DATATYPES.FPT_JDATE:
                case FPT_DATATYPES.FPT_SCHAR:
                case FPT_DATATYPES.FPT_UCHAR:
                case FPT_DATATYPES.FPT_SSHORT:
                case FPT_DATATYPES.FPT_USHORT:
                case FPT_DATATYPES.FPT_SLONG:
                case FPT_DATATYPES.FPT_ULONG:
                case FPT_DATATYPES.FPT_DOUBLE:
                case FPT_DATATYPES.FPT_LDOUBLE:
                case FPT_DATATYPES.FPT_DOUBLE_ITEM:
                case FPT_DATATYPES.FPT_LOGICAL:
                    if (uiDataLength == 0)
                    {
                        lpInfo.locResult = new Byte[0];
                    }
                    else
                    {
                        long lStart;
                        uint uiLength;

                        lStart = lpInfo.lStart;
                        uiLength = lpInfo.uiLength;
                        // A start beyond the data in either direction gives an empty array: with
                        // 10 bytes, both 11 and -11 do.
                        if ((lStart > uiDataLength) || ((-lStart) > uiDataLength))
                        {
                            lpInfo.locResult = new Byte[0];
                        }
                        else
                        {
                            if (lStart < 0)
                                lStart = uiDataLength + lStart + 1;
                            if (lStart >= 1)
                            {
                                lStart = lStart - 1;
                                // The seek is relative, so the stream must already be at the first
                                // data byte when the callback is entered.
                                SrcArea.m_hFileHandle.Seek(lStart, SeekOrigin.Current);
                                uiDataLength -= (uint)lStart;
                            }
                            // Length cap: with 10 bytes and lStart 3, the read begins at offset 2
                            // with 8 bytes left; uiLength 5 reads 5 of them, and uiLength 0 reads
                            // all 8.
                            if (uiLength > 0)
                                uiDataLength = uiDataLength > uiLength ? uiLength : uiDataLength;

                            lpInfo.locResult = new Byte[uiDataLength];
                            if (!SrcArea.Read((Byte[])lpInfo.locResult, uiDataLength))
                            {

                                SrcArea.Error(FLEX_ERR.ERR_READ, FLEXAPI_ERR.E_READ_FAILED, FLEXAPI_ERR.E_GETMEMODATACALLBACK);
                                bResult = false;
                            }
                        }

                    }
                    break;
                case FPT_DATATYPES.FPT_COMP_CHAR:
                    SrcArea.Error(FLEX_ERR.ERR_UNSUPPORTED, FLEXAPI_ERR.E_COMPTYPE_NOT_SUP, FLEXAPI_ERR.E_GETMEMODATACALLBACK);
                    bResult = false;
                    break;


                default:
                    SrcArea.Error(FLEX_ERR.ERR_UNSUPPORTED, FLEXAPI_ERR.E_INVALID_DATA_TYPE, FLEXAPI_ERR.E_GETMEMODATACALLBACK);
                    bResult = false;
                    break;
            }
            return bResult;
        }

        /// <summary>
        /// PUTDATAPROC for a byte array: lpUserData must be a byte[] holding at least uiDataLength
        /// bytes.
        /// </summary>
        internal static bool GenericPutDataProc(FlexArea DestArea, uint uiDataLength, object lpUserData)
        {
            bool bResult = DestArea.Write((byte[])lpUserData, uiDataLength);

            if (!bResult)
            {
                DestArea.Error(FLEX_ERR.ERR_WRITE, FLEXAPI_ERR.E_WRITE_FAILED, FLEXAPI_ERR.E_GENERICPUTDATAPROC);
            }

            return bResult;
        }

        /// <summary>
        /// GETDATAPROC that reads uiDataLength bytes into lpUserData, which must be a byte[] at
        /// least that long, ignoring the type.
        /// </summary>
        internal static bool GenericGetDataProc(FlexArea SrcArea, uint uiDataLength, FPT_DATATYPES dtDataType, object lpUserData)
        {
            bool bResult = SrcArea.Read((byte[])lpUserData, uiDataLength);

            if (!bResult)
            {
                SrcArea.Error(FLEX_ERR.ERR_READ, FLEXAPI_ERR.E_READ_FAILED, FLEXAPI_ERR.E_GENERICGETDATAPROC);
            }

            return bResult;
        }

        /// <summary>
        /// Callback that receives a record's raw length and type and reads its data from the area's
        /// stream; lpUserData carries its buffer or a GetDataInfo.
        /// </summary>
        public delegate bool GETDATAPROC(FlexArea DestArea, uint uiDataLength, FPT_DATATYPES dtDataType, object lpUserData);


        /// <summary>
        /// Resolves the raw length and type from memoinfo, reading the token if they are not
        /// cached, and passes both to dp. With no file attached, an error is recorded; any
        /// exception is recorded too, and the result is false.
        /// </summary>
        public bool GetData(DBFMemoInfo memoinfo, GETDATAPROC dp, Object lpBuffer)
        {
            bool bResult = false;

            try
            {

                if (m_hFileHandle == null)
                {
                    //No Header for FlplexFile "memo" database open in a work Area
                    Error(FLEX_ERR.ERR_NOTABLE, FLEXAPI_ERR.E_NO_OPEN_DBV, FLEXAPI_ERR.E_GETDATA);
                }
                else
                {
                    bResult = dp(this,
                        GetRawDataLen(memoinfo),
                        GetDataType(memoinfo),
                        lpBuffer);
                }
            }
            catch (Exception e)
            {
                Error(FLEX_ERR.ERR_READ, FLEXAPI_ERR.E_GETDATA, FLEXAPI_ERR.E_GETDATA, e);
            }

            return bResult;

        }

        public bool GetData(uint ulBlockNumber, GETDATAPROC dp, Object vlpUserData)
        {
            DBFMemoInfo memoinfo = new DBFMemoInfo(ulBlockNumber);

            return GetData(memoinfo, dp, vlpUserData);
        }

        public bool FlexGetMemoData(UInt32 ulBlockNo, ref Object locResult, Int64 lStart, uint uiLength)
        {
            DBFMemoInfo memoinfo = new DBFMemoInfo(ulBlockNo);

            return FlexGetMemoData(memoinfo, ref locResult, lStart, uiLength);
        }

        /// <summary>
        /// Returns a record's value in locResult according to its type. Byte data is read through
        /// GetMemoDataCallback under its lStart and uiLength rules. FPT_TRUE, FPT_FALSE,
        /// FPT_EMPTYSTRING and FPT_NIL are produced from the type alone, while arrays, objects and
        /// deleted or unknown types record errors. An empty memo gives null. The result is
        /// !IsError, which also reflects any earlier error that has not been reset.
        /// </summary>
        public bool FlexGetMemoData(DBFMemoInfo memoinfo, ref Object locResult, Int64 lStart, uint uiLength)
        {
            FPT_DATATYPES dataType;
            GetDataInfo gdataInfo = new GetDataInfo();

            if (memoinfo.NoData)
            {
                locResult = null;
            }
            else
            {
                dataType = GetDataType(memoinfo);
                switch (dataType)
                {
                    case FPT_DATATYPES.FPT_CHAR:
                    case FPT_DATATYPES.FPT_OLEOBJECT:
                    case FPT_DATATYPES.FPT_JDATE:
                    case FPT_DATATYPES.FPT_SCHAR:
                    case FPT_DATATYPES.FPT_UCHAR:
                    case FPT_DATATYPES.FPT_SSHORT:
                    case FPT_DATATYPES.FPT_USHORT:
                    case FPT_DATATYPES.FPT_SLONG:
                    case FPT_DATATYPES.FPT_ULONG:
                    case FPT_DATATYPES.FPT_DOUBLE:
                    case FPT_DATATYPES.FPT_LDOUBLE:
                    case FPT_DATATYPES.FPT_COMP_CHAR:
                    case FPT_DATATYPES.FPT_32BIT_CHAR:
                    case FPT_DATATYPES.FPT_DOUBLE_ITEM:
                    case FPT_DATATYPES.FPT_LOGICAL:
                        gdataInfo.lStart = lStart;
                        gdataInfo.uiLength = uiLength;
                        GetData(memoinfo,
                            GetMemoDataCallback,
                            gdataInfo);
                        // If the callback never ran, gdataInfo.locResult is still null and so is
                        // locResult.
                        locResult = ((byte[])gdataInfo.locResult);
                        break;

                    case FPT_DATATYPES.FPT_16BIT_ARRAY:
                    case FPT_DATATYPES.FPT_32BIT_ARRAY:
                        Error(FLEX_ERR.ERR_UNSUPPORTED, FLEXAPI_ERR.E_GETDATA, FLEXAPI_ERR.E_FLEXGETMEMODATA);
                        break;
                    case FPT_DATATYPES.FPT_EMPTYSTRING:  //zero length character strings
                        locResult = "";
                        break;

                    case FPT_DATATYPES.FPT_NIL:
                        locResult = null;
                        break;

                    case FPT_DATATYPES.FPT_TRUE:
                        locResult = true;
                        break;

                    case FPT_DATATYPES.FPT_FALSE:
                        locResult = false;
                        break;

                    case FPT_DATATYPES.FPT_CL_OBJECT:
                    case FPT_DATATYPES.FPT_32BIT_OBJECT:
                        Error(FLEX_ERR.ERR_UNSUPPORTED, FLEXAPI_ERR.E_OBJECT_STORE_NOT_SUPPORTED, FLEXAPI_ERR.E_FLEXGETMEMODATA);
                        break;


                    //INDEX AND DELETED BLOCKS AS SPECIFIED
                    case FPT_DATATYPES.FPT_INDEXBLOCK:
                    case FPT_DATATYPES.FPT_DELETED:
                        Error(FLEX_ERR.ERR_CORRUPT, FLEXAPI_ERR.E_CORRUPTION_DETECTED, FLEXAPI_ERR.E_FLEXGETMEMODATA);
                        break;

                    default:
                        Error(FLEX_ERR.ERR_CORRUPT, FLEXAPI_ERR.E_CORRUPTION_DETECTED, FLEXAPI_ERR.E_FLEXGETMEMODATA);
                        break;

                }		// end switch
            }
            return !IsError;
        }

        /// <summary>
        /// Stores a byte array as character data, choosing FPT_32BIT_CHAR above 65535 bytes: 70000
        /// bytes get the 32-bit type, and 65535 bytes get FPT_CHAR.
        /// </summary>
        public void FlexPutMemoData(Byte[] aBytes, DBFMemoInfo memoinfo, ref uint ulNewBlockNo, COMPTYPE compType, bool bAppend)
        {
            uint iBites = (uint)aBytes.Length;
            ulNewBlockNo = PutData(iBites, iBites > UInt16.MaxValue ? FPT_DATATYPES.FPT_32BIT_CHAR : FPT_DATATYPES.FPT_CHAR,
                memoinfo, aBytes, bAppend);

        }

        /// <summary>
        /// Always records an invalid data type error and writes nothing.
        /// </summary>
        public void FlexPutMemoData(Object locData, DBFMemoInfo memoinfo, ref uint ulpNewBlockNumber, COMPTYPE compType, bool bAppend)
        {
            Error(FLEX_ERR.ERR_BADDATATYPE, FLEXAPI_ERR.E_INVALID_DATA_TYPE, FLEXAPI_ERR.E_FLEXPUTMEMODATA);
        }

        /// <summary>
        /// Starts false, in which case Open refuses writable Flex2 files instead of converting
        /// them.
        /// </summary>
        private static bool m_bConvertFromFlex2 = false;


        ////////////// Header I/O Routines ///////////////////

        ////READ/WRITE of Flex_Header to disk
        private enum HdrOffsets                 // Structure FLEX_HEADER
            {
                /// <summary>
                /// Byte layout of the 512-byte extension header: the signature at 0 to 8, the
                /// versions at 9 and 10, IndexHosed at 11, and the two index roots at 12 and 16. An
                /// update counter follows at 20, RootPtr at 24 (hence 536 in the file) and
                /// AltBlockSize at 28.
                /// </summary>
                SIGNATURE = 0,
                VERSIONMAJ = (SIGNATURE + 9),
                VERSIONMIN = (VERSIONMAJ + 1),
                INDEXHOSED = (VERSIONMIN + 1),
                INDEXLEN = (INDEXHOSED + 1),
                INDEXLOC = (INDEXLEN + 4),
                UPDATECOUNTER = (INDEXLOC + 4),
                ROOTPTR = (UPDATECOUNTER + 4),
                ALTBLOCKSIZE = (ROOTPTR + 4)
            }
      
        /// <summary>
        /// In-memory copy of the extension header. Its properties read and write fields of the
        /// 512-byte buffer, and only Read and Write touch the file, at offset 512. Multi-byte
        /// fields go through BitConverter, so they are stored in the platform's byte order.
        /// </summary>
        internal class FlexHeader 
        {
            private byte[] m_hdrbytes;

            internal FlexHeader()
            {
                m_hdrbytes = new byte[512];
                Clear();
            }

            /// <summary>
            /// Reads or writes the 9-byte signature field as ASCII; the setter needs a value that
            /// encodes to at least 9 bytes.
            /// </summary>
            internal String String
            {
                get
                {
                    ASCIIEncoding rastring = new ASCIIEncoding();
                    return rastring.GetString(m_hdrbytes, 0, 9); 
                }
                set
                {
                    ASCIIEncoding rastring = new ASCIIEncoding();
                    Array.Copy(rastring.GetBytes(value), 0, m_hdrbytes, 0, 9); 
                }
              
            }

            internal byte VersionMajor
            {
                get
                {
                    return (m_hdrbytes[(int)HdrOffsets.VERSIONMAJ]);
                }
                set
                {
                    m_hdrbytes[(int)HdrOffsets.VERSIONMAJ] = value;
                }
            }

            internal byte VersionMinor
            {
                get
                {
                    return (m_hdrbytes[(int)HdrOffsets.VERSIONMIN]);
                }
                set
                {
                    m_hdrbytes[(int)HdrOffsets.VERSIONMIN] = value;
                }
            }


            /// <summary>
            /// Set by AbandonIndexes when the free-space indexes have been dropped.
            /// </summary>
            internal bool IndexHosed
            {
                get
                {
                    return m_hdrbytes[(int)HdrOffsets.INDEXHOSED] != 0;
                }
                set
                {
                    m_hdrbytes[(int)HdrOffsets.INDEXHOSED] = (byte)(value ? 1 : 0);
                }
            }

            internal UInt32 LenIndexRoot
            {
                get
                {
                    return BitConverter.ToUInt32(m_hdrbytes, (int)HdrOffsets.INDEXLEN);
                }
                set
                {
                    Array.Copy(BitConverter.GetBytes(value), 0, m_hdrbytes, (int)HdrOffsets.INDEXLEN,4);
                }
            }

            internal UInt32 LocIndexRoot
            {
                get
                {
                    return BitConverter.ToUInt32(m_hdrbytes, (int)HdrOffsets.INDEXLOC);
                }
                set
                {
                    Array.Copy(BitConverter.GetBytes(value), 0, m_hdrbytes, (int)HdrOffsets.INDEXLOC, 4);
                }
            }

            internal uint RootPtr
            {
                get
                {
                    return BitConverter.ToUInt32(m_hdrbytes, (int)HdrOffsets.ROOTPTR);
                }
                set
                {
                    Array.Copy(BitConverter.GetBytes(value), 0, m_hdrbytes, (int)HdrOffsets.ROOTPTR, 4);
                }
            }
            internal UInt16 AltBlockSize
            {
                get
                {
                    return BitConverter.ToUInt16(m_hdrbytes, (int)HdrOffsets.ALTBLOCKSIZE);
                }
                set
                {
                    Array.Copy(BitConverter.GetBytes(value), 0, m_hdrbytes, (int)HdrOffsets.ALTBLOCKSIZE, 2);
                }
            }



            /// <summary>
            /// Writes the whole 512-byte buffer, so fields no property sets are written too. An
            /// IOException gives false.
            /// </summary>
            internal bool Write(FileStream pStream)
            {
    	    	try  
                {
                    pStream.Seek(FLEX_HEADER_OFFSET, SeekOrigin.Begin);
                    pStream.Write(m_hdrbytes, 0, FLEX_HEADER_SIZE);
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
            }


            internal bool Read(FileStream pStream)
            {
    	    	try  
                {

                    pStream.Seek(FLEX_HEADER_OFFSET, SeekOrigin.Begin);
                    pStream.Read(m_hdrbytes, 0, FLEX_HEADER_SIZE);
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
            }


            /// <summary>
            /// Zeroes the buffer and writes the fixed 9-byte signature that IsFlex checks, so a
            /// cleared header counts as extension-format.
            /// </summary>
            internal void Clear()
            {
            	Array.Clear(m_hdrbytes, 0, FLEX_HEADER_SIZE);
                
                m_hdrbytes[(int)HdrOffsets.SIGNATURE] = 70; //'F''l' etc
                m_hdrbytes[(int)HdrOffsets.SIGNATURE + 1] = 108;
                m_hdrbytes[(int)HdrOffsets.SIGNATURE + 2] = 101;
                m_hdrbytes[(int)HdrOffsets.SIGNATURE + 3] = 120;
                m_hdrbytes[(int)HdrOffsets.SIGNATURE + 4] = 70;
                m_hdrbytes[(int)HdrOffsets.SIGNATURE + 5] = 105;
                m_hdrbytes[(int)HdrOffsets.SIGNATURE + 6] = 108;
                m_hdrbytes[(int)HdrOffsets.SIGNATURE + 7] = 101;
                m_hdrbytes[(int)HdrOffsets.SIGNATURE + 8] = 51;

            }

            /// <summary>
            /// True only when the first 9 bytes equal the signature that Clear writes.
            /// </summary>
            internal bool IsFlex
            {
                get
                {
                    return ((m_hdrbytes[(int)HdrOffsets.SIGNATURE] == 70)
                        && (m_hdrbytes[(int)HdrOffsets.SIGNATURE + 1] == 108)
                        && (m_hdrbytes[(int)HdrOffsets.SIGNATURE + 2] == 101)
                        && (m_hdrbytes[(int)HdrOffsets.SIGNATURE + 3] == 120)
                        && (m_hdrbytes[(int)HdrOffsets.SIGNATURE + 4] == 70)
                        && (m_hdrbytes[(int)HdrOffsets.SIGNATURE + 5] == 105)
                        && (m_hdrbytes[(int)HdrOffsets.SIGNATURE + 6] == 108)
                        && (m_hdrbytes[(int)HdrOffsets.SIGNATURE + 7] == 101)
                        && (m_hdrbytes[(int)HdrOffsets.SIGNATURE + 8] == 51));
                }
            }
            
        }

        /// <summary>
        /// In-memory copy of the first 512 bytes of the file: the next free block at 0, an unused
        /// field at 4 and the block size at 6, converted through the Functions helpers. The
        /// constructor leaves the buffer zeroed.
        /// </summary>
        internal class FoxHeader
        {
            private enum HdrOffsets      //For Foxpro only
            {
                NEXTFREEBLOCK = 0,
                UNUSED = 4,
                BLOCKSIZE = 6
            }

            private byte[] m_hdrbytes;

            internal FoxHeader()
            {
                m_hdrbytes = new byte[512];
            }

             internal UInt32 NextFreeBlock
            {
                 get
                 {
                     return Functions.FoxToLong(m_hdrbytes, (int)HdrOffsets.NEXTFREEBLOCK);
                 }
                set
                {
                    Functions.LongToFox(value, m_hdrbytes, (int)HdrOffsets.NEXTFREEBLOCK);
                }
            }

            internal UInt16 UnUsed
            {
                 get
                 {
                    return Functions.FoxToShort(m_hdrbytes, (int)HdrOffsets.UNUSED);
                 }
                set
                {
                    Functions.ShortToFox(value, m_hdrbytes, (int)HdrOffsets.UNUSED);
                }

            }


            internal UInt16 BlockSize
            {
                get
                {
                    return Functions.FoxToShort(m_hdrbytes, (int)HdrOffsets.BLOCKSIZE);
                }
                set
                {
                    Functions.ShortToFox(value, m_hdrbytes, (int)HdrOffsets.BLOCKSIZE);
                }
            }

            /// <summary>
            /// Overwrites the whole first 512 bytes from the buffer, including bytes that no
            /// property sets.
            /// </summary>
            internal bool Write(FileStream pStream)
            {
                try
                {
                    pStream.Seek(0, SeekOrigin.Begin);
                    pStream.Write(m_hdrbytes, 0, 512);
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
            }
            internal bool Read(FileStream pStream)
            {
                try
                {
                    pStream.Seek(0, SeekOrigin.Begin);
                    pStream.Read(m_hdrbytes, 0, 512);
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
            }

            /// <summary>
            /// Zeroes every field, so the next free block and block size both read 0 until they are
            /// set.
            /// </summary>
            internal void Clear()
            {
                Array.Clear(m_hdrbytes, 0, 512);
            }
        }
    }
}
