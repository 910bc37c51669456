/*
 * Tracks a path through index levels as a bounded stack of disk-offset and key-position pairs, and
 * decodes a fixed 10-byte memo field header. Push stores a pair at slot iLevel and then increments
 * it, so the top is always at iLevel - 1. DiskOffset and KeyPos read or update that top slot. Find
 * scans only the pushed levels.
 */
using System;

namespace LansaLin.FlexFile
{
    class IDXStack
    {
        /// <summary>
        /// A Push beyond this depth indexes past the end of Items and throws.
        /// </summary>
        private const int MAX_INDEX_LEVELS = 10;
        private IndexLevel[] Items;
        private UInt32 iLevel;

        class IndexLevel
        {
            internal UInt32 ulDiskOffset;
            internal UInt32 uiKeyPos;

        }

        internal IDXStack()
        {
            Reset();
        }

        internal void Reset()
        {
            // A fresh array is built on each call, so earlier levels are discarded, not just
            // hidden.
            Items = new IndexLevel[MAX_INDEX_LEVELS];
            for (int i = 0; i < MAX_INDEX_LEVELS; i++) {
                Items[i] = new IndexLevel();
            }
            iLevel = 0;
        }

        internal void Pop()
        {
            iLevel--;
        }

        /// <summary>
        /// Needs at least one Push first: with iLevel at 0 the unsigned subtraction wraps and the
        /// indexing fails.
        /// </summary>
        internal UInt32 DiskOffset()
        {
            return Items[iLevel - 1].ulDiskOffset;
        }

        internal UInt32 KeyPos()
        {
            return Items[iLevel - 1].uiKeyPos;
        }

        internal void KeyPos(UInt32 uiNewKeyPos)
        {
            Items[iLevel - 1].uiKeyPos = uiNewKeyPos;
        }

        internal UInt32 Level()
        {
            return iLevel;
        }

        internal void Push( UInt32 ulDiskOffset, UInt32 uiKeyPos)
        {
            Items[iLevel].ulDiskOffset = ulDiskOffset;
            Items[iLevel].uiKeyPos = uiKeyPos;
            iLevel++; ;
        }

        /// <summary>
        /// Example: after Push(512, 0) and Push(1024, 3), Find(1024) is true, while Find(0) is
        /// false because unused slots are never checked.
        /// </summary>
        internal bool Find( UInt32 ulValue)
        {
            UInt32 i;
            bool fRetVal = false;
            for (i = 0; i < iLevel; i++) {
                if (Items[i].ulDiskOffset == ulValue) {
                    fRetVal = true;
                    break;
                }
            }
            return fRetVal;
        }
    } // IDXStack


    /// <summary>
    /// DBZ Memo Field representation
    /// </summary>
    public class Flex2MemoField
    {	
        internal struct FlexAPIToken
        {
            internal UInt32 ulOffset;
            internal byte ucSignature;
            internal byte ucType;
        }
        internal UInt32  ulDataLength;
        internal FlexAPIToken token;

        /// <summary>
        /// Construct a memo field
        /// </summary>
        /// <param name="bytes">array of bytes for the field</param>
        public Flex2MemoField(byte[] bytes)
        {
            // Layout: bytes 0-3 hold the data length, 4-7 the offset, 8 the signature and 9 the
            // type. The integers are read in the machine's byte order, and bytes needs at least 10
            // entries.
            ulDataLength = BitConverter.ToUInt32(bytes,0);
            token = new FlexAPIToken();
            token.ulOffset  = BitConverter.ToUInt32(bytes,4);
            token.ucSignature = bytes[8];
            token.ucType = bytes[9];
        }
    };
} // LansaLin.FlexFile
