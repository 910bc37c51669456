/*
 * Keeps a disk-backed B-tree of two-part uint keys whose nodes are 1010-byte blocks fetched and
 * written through a Cache, with two concrete trees over one FlexArea: LocationIndex holds
 * (position, length) pairs and LengthIndex holds the same pairs swapped, and each checks the other
 * in its integrity test. IndexNode packs keys into a byte buffer behind a two-byte header; each
 * branch entry holds the highest key of its child subtree plus the child's disk offset. Index
 * descends from the root recording each visited node and key slot on IndexPath; a seek leaves that
 * path and CurrentKey behind, and Delete works only on the path of the last successful seek.
 * Insert builds its own path, then splits full nodes and pushes changed high keys up toward the
 * root. Init must run before any seek, insert or delete so that DiskCache exists.
 */
using System;
using System.IO;
using Sytarix;
using System.Text;
using Sytarix.IO;
namespace LansaLin.FlexFile
{
    /// <summary>
    /// Two-part key ordered by part 1 first, then part 2 (see the &gt; and &lt;= operators); it is
    /// the leaf entry type of both indexes.
    /// </summary>
    internal class IndexKey
    {
        public uint ulKeyPart1;
        public uint ulKeyPart2;
        /// <summary>
        /// Equal when both parts match; the cast expects an IndexKey, and because a BranchKey is
        /// one, InsertKey can compare a BranchKey here while its ulDiskOffset is ignored.
        /// </summary>
        public override bool Equals(object k2)
        {
            // If parameter is null return false:
            if (k2 == null)
            {
                return false;
            }
            // Return true if the fields match:
            IndexKey Key2 = (IndexKey) k2;
            return (ulKeyPart1 == (Key2.ulKeyPart1)) && (ulKeyPart2 == (Key2.ulKeyPart2));
        }
        // override object.GetHashCode
        public override int GetHashCode()
        {
            // XOR of the two parts as ints, so equal keys hash alike; swapped pairs collide, e.g.
            // (1,2) and (2,1) both give 3.
            return ((int)ulKeyPart1 ^ (int)ulKeyPart2);
        }
        /// <summary>
        /// Compares values, not references, so two separate IndexKey objects with the same parts
        /// are ==.
        /// </summary>
        public static bool operator == (IndexKey Key1,IndexKey Key2)
        {
            return (Key1.ulKeyPart1 == Key2.ulKeyPart1) && Key1.ulKeyPart2 == Key2.ulKeyPart2;
        }
        public static bool operator !=(IndexKey Key1, IndexKey Key2)
        {
            return (Key1.ulKeyPart1 != Key2.ulKeyPart1) || (Key1.ulKeyPart2 != Key2.ulKeyPart2);
        }
        public static bool operator <(IndexKey Key1,IndexKey Key2)
        {
            return (Key1.ulKeyPart1 <= Key2.ulKeyPart1);
        }
        /// <summary>
        /// Ordered by part 1, then part 2: (5,9) &gt; (5,3) is true and (4,99) &gt; (5,0) is false.
        /// Insert and the split paths use this to place keys, so an equal key is not &gt; and a new
        /// duplicate lands after existing ones.
        /// </summary>
        public static bool operator >(IndexKey Key1,IndexKey Key2)
        {
            return (Key1.ulKeyPart1 > Key2.ulKeyPart1) || (Key1.ulKeyPart1 == Key2.ulKeyPart1) && ( Key1.ulKeyPart2 > Key2.ulKeyPart2 );
        }
        /// <summary>
        /// True when part 1 is larger, or equal with part 2 not smaller; Insert uses it to choose
        /// the child whose high key is at least the new key.
        /// </summary>
        public static bool operator >=( IndexKey Key1, IndexKey Key2)
        {
            return (Key1.ulKeyPart1 > Key2.ulKeyPart1) || (Key1.ulKeyPart1 == Key2.ulKeyPart1) && !(Key1.ulKeyPart2 < Key2.ulKeyPart2);
        }
        /// <summary>
        /// Mirror of &gt;=: (3,7) &lt;= (3,7) and (2,9) &lt;= (3,0) are both true.
        /// </summary>
        public static bool operator <=(IndexKey Key1,IndexKey Key2)
        {
            return (Key1.ulKeyPart1 < Key2.ulKeyPart1) || (Key1.ulKeyPart1 == Key2.ulKeyPart1) && !(Key1.ulKeyPart2 > Key2.ulKeyPart2);
        }
        /// <summary>
        /// Index clears CurrentKey with this after a failed seek or a delete, and InsertKey zeroes
        /// SpliceKey and NewBranchKey to mean nothing is left to pass to the parent.
        /// </summary>
        public void Zero()
        {
            ulKeyPart1 = 0;
            ulKeyPart2 = 0;
        }
        public bool IsZero()
        {
            return ((this.ulKeyPart1 == 0) && (this.ulKeyPart2 == 0));
        }
    }
    /// <summary>
    /// Entry of a branch node: the highest key stored in a child subtree and that child's disk
    /// offset, as built in Index.InsertKey.
    /// </summary>
    internal class BranchKey : IndexKey
    {
        public uint ulDiskOffset;
        /// <summary>
        /// Copies only the two key parts and keeps this object's ulDiskOffset, so callers set the
        /// offset afterwards.
        /// </summary>
        internal BranchKey Assign(IndexKey Key2)
        {
            this.ulKeyPart1 = Key2.ulKeyPart1;
            this.ulKeyPart2 = Key2.ulKeyPart2;
            return this;

        }
        /// <summary>
        /// Full copy including the child offset; chosen over the IndexKey overload whenever the
        /// argument is typed as BranchKey.
        /// </summary>
        internal BranchKey Assign(BranchKey Key2)
        {
            this.ulKeyPart1 = Key2.ulKeyPart1;
            this.ulKeyPart2 = Key2.ulKeyPart2;
            this.ulDiskOffset = Key2.ulDiskOffset;
            return this;
        }
    }
    /// <summary>
    /// One tree node held in memory: a data buffer, its token and the decoded header fields. Leaf
    /// and branch nodes share the layout but differ in key size.
    /// </summary>
    internal class IndexNode
    {
        /// <summary>
        /// Byte written into every unused slot by Init and Split.
        /// </summary>
        public const byte INDEX_NODE_FILLER = 173;
        public const int INDEXNODE_SIZE = 1018;
        /// <summary>
        /// The buffer is the two-byte header at NODEINFO_OFFSET followed by keys at KEYS_OFFSET;
        /// both node kinds fill it exactly: 2 + 126*8 = 1010 and 2 + 84*12 = 1010.
        /// </summary>
        public const int INDEXNODE_DATASIZE = 1010;
        public const int KEYS_PER_LEAF = 126;
        public const int KEYS_PER_BRANCH = 84;
        public const int NODEINFO_OFFSET = 0;
        public const int KEYS_OFFSET = 2;
        public const int LEAFKEY_SIZE = 8;

        public const int BRANCHKEY_SIZE = 12;
        /// <summary>
        /// Bytes 0-1 are refreshed from the three fields below only in Write, so between Read and
        /// Write those fields, not the buffer header, are what the code reads.
        /// </summary>
        internal byte[] m_bytes;
        /// <summary>
        /// Token stored on disk ahead of the data buffer; Read and Write handle it first.
        /// </summary>
        internal FPTDataToken Token;
        internal bool bIsLeafNode;
        /// <summary>
        /// Set by every insert and split; stored as bit 1 of the header word.
        /// </summary>
        internal Boolean bIsHot;
        /// <summary>
        /// Number of valid key slots; bytes past the last valid slot may hold stale keys or filler.
        /// Stored in header bits 2 and up.
        /// </summary>
        internal ushort usKeyCount;
        internal IndexNode()
        {
            m_bytes = new byte[IndexNode.INDEXNODE_DATASIZE];
            bIsHot = false;
            bIsLeafNode = false;
            usKeyCount = 0;
            Token = new FPTDataToken();

        }
        /// <summary>
        /// Byte offset of slot iKey: slot 3 starts at 2 + 3*8 = 26; the branch version gives 2 +
        /// 3*12 = 38.
        /// </summary>
        private int LeafKeyOffSet(uint iKey)
        {
            return KEYS_OFFSET + (((int) iKey) * LEAFKEY_SIZE);
        }
        private int BranchKeyOffSet(uint iKey)
        {
            return KEYS_OFFSET + (((int)iKey) * BRANCHKEY_SIZE);
        }
        /// <summary>
        /// Moves every byte after the slot left by one key, closing the gap; the final 8 bytes keep
        /// their old content and usKeyCount is left for the caller to lower.
        /// </summary>
        internal void DeleteLeafKey(uint iKey)
        {
            int iOrigKeyPos;
            iOrigKeyPos = LeafKeyOffSet(iKey);
            Array.Copy(m_bytes,iOrigKeyPos + LEAFKEY_SIZE,
                m_bytes,iOrigKeyPos,
                IndexNode.INDEXNODE_DATASIZE - iOrigKeyPos - LEAFKEY_SIZE);
        }
        internal IndexKey GetLeafKey(int iKey) { return GetLeafKey((uint)iKey); }
        /// <summary>
        /// Builds a new key object from the eight bytes at the slot, read in machine byte order by
        /// BitConverter; iKey is not checked against usKeyCount.
        /// </summary>
        internal IndexKey GetLeafKey(uint iKey)
        {
            IndexKey oKey = new IndexKey();
            int iKeyOffSet = LeafKeyOffSet(iKey);
            oKey.ulKeyPart1 = BitConverter.ToUInt32(m_bytes, iKeyOffSet);
            oKey.ulKeyPart2 = BitConverter.ToUInt32(m_bytes, iKeyOffSet + 4);
            return oKey;

        }
        /// <summary>
        /// Overwrites the slot in place; it does not change usKeyCount or bIsHot.
        /// </summary>
        internal void SetLeafKey(uint iKey, IndexKey value)
        {
            int KeyOffset = LeafKeyOffSet(iKey);
            Array.Copy(BitConverter.GetBytes(value.ulKeyPart1), 0, m_bytes, KeyOffset, 4);
            Array.Copy(BitConverter.GetBytes(value.ulKeyPart2),0,m_bytes,KeyOffset + 4,4);

        }
        internal BranchKey GetBranchKey(int iKey) { return GetBranchKey((uint)iKey); }
        /// <summary>
        /// Reads the 12-byte branch slot: both key parts, then the child's disk offset at +8.
        /// </summary>
        internal BranchKey GetBranchKey(uint iKey)
        {
            BranchKey oKey = new BranchKey();
            int iKeyOffSet = BranchKeyOffSet(iKey);
            oKey.ulKeyPart1 = BitConverter.ToUInt32(m_bytes, iKeyOffSet);
            oKey.ulKeyPart2 = BitConverter.ToUInt32(m_bytes, iKeyOffSet + 4);
            oKey.ulDiskOffset = BitConverter.ToUInt32(m_bytes, iKeyOffSet + 8);
            return oKey;
        }
        /// <summary>
        /// Branch counterpart of DeleteLeafKey: shifts by 12 bytes and leaves the key count to the
        /// caller.
        /// </summary>
        internal void DeleteBranchKey(uint iKey)
        {
            int iOrigKeyPos;
            iOrigKeyPos = BranchKeyOffSet(iKey);
            Array.Copy(m_bytes,iOrigKeyPos + BRANCHKEY_SIZE,
                m_bytes,iOrigKeyPos,
                IndexNode.INDEXNODE_DATASIZE - iOrigKeyPos - BRANCHKEY_SIZE);
        }


        internal void SetBranchKey(uint iKey, BranchKey oKey)
        {
            int iKeyOffSet = BranchKeyOffSet(iKey);
            Array.Copy(BitConverter.GetBytes(oKey.ulKeyPart1), 0, m_bytes, iKeyOffSet, 4);
            Array.Copy(BitConverter.GetBytes(oKey.ulKeyPart2), 0, m_bytes, iKeyOffSet + 4,4);
            Array.Copy(BitConverter.GetBytes(oKey.ulDiskOffset), 0, m_bytes, iKeyOffSet + 8, 4);
        }

        /// <summary>
        /// Expects the stream at the node's token; reads the token, then the 1010 data bytes, and
        /// reports false on a short read or IOException.
        /// </summary>
        internal bool Read(System.IO.FileStream pStream)
        {
            bool bResult = true;
            try
            {
                bResult = Token.Read(pStream);
                if (bResult)
                {
                    bResult = (pStream.Read(m_bytes, 0, IndexNode.INDEXNODE_DATASIZE) == IndexNode.INDEXNODE_DATASIZE);
                }
                // Header word: bit 0 leaf flag, bit 1 hot flag, upper bits key count. Example: 23
                // gives 23 % 2 = 1 (leaf), 23 % 4 = 3 > 1 (hot), 23 >> 2 = 5 keys.
                UInt16 NodeInfo = BitConverter.ToUInt16(m_bytes,0);
                bIsLeafNode = (NodeInfo % 2) == 1;
                bIsHot = (NodeInfo % 4) > 1;
                usKeyCount = (ushort) (NodeInfo >> 2);
            }
            catch(IOException)
            {
                bResult = false;
            }
            return bResult;
        }
        /// <summary>
        /// Writes the token, then the data buffer, in the same order Read expects, after packing
        /// the current fields into bytes 0-1, and then flushes the stream.
        /// </summary>
        internal bool Write(System.IO.FileStream pStream)
        {
            bool bResult;
            try
            {
                Token.Write(pStream);
                // Inverse of the decode in Read: 5 keys on a hot leaf give 5 << 2 = 20, then +1
                // and +2 = 23.
                UInt16 VerNum = (UInt16) (usKeyCount << 2);
                if (bIsLeafNode)
                    VerNum++;
                if (bIsHot)
                    VerNum += 2;
                Array.Copy(BitConverter.GetBytes(VerNum), 0, m_bytes, 0,2);
                pStream.Write(m_bytes, 0, IndexNode.INDEXNODE_DATASIZE);
                pStream.Flush();
                bResult = true;
            }
            catch (IOException)
            {
                bResult = false;

            }
            return bResult;
        }

       /// <summary>
       /// Prepares a fresh node: token set to an index block of data length 1010, all key space
       /// filled, count zero and not hot.
       /// </summary>
       internal void Init(NODE_TYPE nodetype)
        {
            Token.TokenType = FPT_DATATYPES.FPT_INDEXBLOCK;
            Token.Length = 1010;
            // Starts at 2 because bytes 0-1 are the header, which Write rebuilds from the fields.
            for (int i = 2;i < IndexNode.INDEXNODE_DATASIZE; i++ )
                m_bytes[i] = IndexNode.INDEX_NODE_FILLER;
            usKeyCount = 0;
            bIsLeafNode = (nodetype == NODE_TYPE.LEAF_NODE);
            bIsHot = false;
        }
        /// <summary>
        /// Inserts a leaf key at slot uiInsertAt, shifting later keys right by one slot. There is
        /// no capacity check: with 126 keys the shift drops the last slot, so Index.InsertKey
        /// splits full nodes first.
        /// </summary>
        internal void InsertKey(uint uiInsertAt,IndexKey NewKey) 
        {
            if (usKeyCount > 0 && uiInsertAt < usKeyCount)
            {
                int OrigKeyOffSet = LeafKeyOffSet(uiInsertAt);
                int NewKeyOffSet = OrigKeyOffSet + LEAFKEY_SIZE;

                // Example: 3 keys, insert at 1: bytes 10..1001 move to 18..1009, and the copy
                // length 1010 - 18 keeps the target inside the buffer.
                System.Array.Copy(m_bytes, OrigKeyOffSet, m_bytes, NewKeyOffSet, INDEXNODE_DATASIZE - NewKeyOffSet);
            }
            this.SetLeafKey(uiInsertAt,NewKey);
            usKeyCount++;
            bIsHot = true;
        }
        /// <summary>
        /// Same as the leaf version with 12-byte slots; Index.InsertKey calls it on branch nodes
        /// only below 84 keys or just after a split.
        /// </summary>
        internal void InsertKey(uint uiInsertAt, BranchKey NewKey)
        {
            if (usKeyCount > 0 && uiInsertAt < usKeyCount)
            {
                int OrigKeyOffSet = BranchKeyOffSet(uiInsertAt);
                int NewKeyOffSet = OrigKeyOffSet + BRANCHKEY_SIZE;
                Array.Copy(m_bytes, OrigKeyOffSet,m_bytes, NewKeyOffSet, INDEXNODE_DATASIZE - NewKeyOffSet);
            }
            this.SetBranchKey(uiInsertAt, NewKey);
            usKeyCount++;
            bIsHot = true;
        }
        /// <summary>
        /// Moves the upper half of a full node into lpNewNode, which must be empty; the counts are
        /// set to exactly half, so this node must hold KEYS_PER_LEAF or KEYS_PER_BRANCH keys.
        /// </summary>
        internal void Split(IndexNode lpNewNode)
        {
            int OldKeyOffset;
            int i;
            if (bIsLeafNode)
            {
                // Leaf split at slot 63: offset 2 + 63*8 = 506, and 504 bytes are 63 leaf keys,
                // leaving 63 in each node.
                OldKeyOffset = LeafKeyOffSet(63);
                Array.Copy(m_bytes,OldKeyOffset,
                    lpNewNode.m_bytes, KEYS_OFFSET, 504);
                lpNewNode.usKeyCount = this.usKeyCount = 63;
                for (i = OldKeyOffset; i < IndexNode.INDEXNODE_DATASIZE;i++ )
                    m_bytes[i] = IndexNode.INDEX_NODE_FILLER;
            }
            else
            {
                // Branch split at slot 42: offset 2 + 42*12 = 506, and 504 bytes are 42 branch
                // entries, leaving 42 in each node.
                OldKeyOffset = BranchKeyOffSet(42);
                Array.Copy(m_bytes,OldKeyOffset,
                    lpNewNode.m_bytes, KEYS_OFFSET, 504);
                lpNewNode.usKeyCount = this.usKeyCount = 42;
                for (i = OldKeyOffset; i < IndexNode.INDEXNODE_DATASIZE; i++)
                    m_bytes[i] = IndexNode.INDEX_NODE_FILLER;
            }
            // The new node takes this node's kind, and both halves are marked hot; these flags are
            // encoded into the header on Write.
            lpNewNode.bIsLeafNode = bIsLeafNode;
            lpNewNode.bIsHot = true;
            this.bIsHot = true;
        }


    }
    /// <summary>
    /// Shared B-tree logic for both indexes; derived classes supply where the root offset is stored
    /// and how the integrity test checks leaves.
    /// </summary>
    internal class Index
    {
        /// <summary>
        /// Stack of (disk offset, key slot) pairs from the root down to the current leaf; Seek,
        /// Insert and Delete all read and rewrite it.
        /// </summary>
        private IDXStack IndexPath;
        /// <summary>
        /// True only after a seek that positioned on a key; Insert and Delete reset it, and Delete
        /// does nothing while it is false.
        /// </summary>
        private Boolean bFound;
        internal FlexArea ff;
        internal Cache DiskCache;
        /// <summary>
        /// Copy of the leaf key at the current position, or zeroed when there is none.
        /// </summary>
        internal IndexKey CurrentKey;

        /// <summary>
        /// HALFKEY types compare part 1 only and the others compare both parts; SOFT finds the
        /// first key at or above the value, EXACT requires equality, and PREVSEEK steps back to the
        /// key before the soft match.
        /// </summary>
        private enum SeekTypes
        {
            SOFTSEEK_HALFKEY,
            SOFTSEEK_FUInt32LKEY,
            EXACTSEEK_HALFKEY,
            EXACTSEEK_FUInt32LKEY,
            PREVSEEK_HALFKEY
        } 
        /// <summary>
        /// Descends from the root to one leaf, choosing at each branch the first entry whose high
        /// key is at least the value, then scans the leaf by seek type. The pushed path and
        /// CurrentKey are what Delete and the accessors use afterwards.
        /// </summary>
        private Boolean IndexSeek(SeekTypes Seektype,uint ulValue1, uint ulValue2)
        {
            // this procedure serves all but the integrity test

            // local var's
            uint iKey = 0;
            uint ulDiskOffset;
            Boolean bDone;
            IndexNode lpNode = null;
            bFound = false;

            bDone = false;

            // find the root node pos
            IndexPath.Reset();
            // Root offset 0 marks an empty tree; the loop is skipped and the seek fails.
            ulDiskOffset = this.GetRootNodePos();
            if (ulDiskOffset > 0)
            {
                // There is at least one key in the tree
                do
                {
                    // Usual NTX logic -- find first key >= seek key
                    // and push the disk offset onto the stack
                    // descend the tree until we reach a leaf node
                    lpNode = this.DiskCache.Get(ulDiskOffset, false);
                    // Each leaf case stops at the first matching slot; when none matches, iKey
                    // ends as usKeyCount and that slot is still pushed.
                    if (lpNode.bIsLeafNode)
                    {
                        // Test leaf nodes (the fast case)
                        iKey = 0;
                        switch (Seektype)
                        {
                            case SeekTypes.SOFTSEEK_HALFKEY:
                                while (iKey < lpNode.usKeyCount)
                                {
                                    if (lpNode.GetLeafKey(iKey).ulKeyPart1 >= ulValue1)
                                    {
                                        bFound = true;
                                        break;
                                    }
                                    iKey++;
                                }
                                break;
                            case SeekTypes.SOFTSEEK_FUInt32LKEY:
                                while (iKey < lpNode.usKeyCount)
                                {
                                    IndexKey Key = lpNode.GetLeafKey(iKey );
                                    if (Key.ulKeyPart1 > ulValue1 || (Key.ulKeyPart1 == ulValue1 && Key.ulKeyPart2 >= ulValue2))
                                    {
                                        bFound = true;
                                        break;
                                    }
                                    iKey++;
                                }
                                break;
                            case SeekTypes.EXACTSEEK_HALFKEY:
                                while (iKey < lpNode.usKeyCount)
                                {
                                    if (lpNode.GetLeafKey(iKey).ulKeyPart1 == ulValue1)
                                    {
                                        bFound = true;
                                        break;
                                    }
                                    iKey++;
                                }
                                break;
                            case SeekTypes.EXACTSEEK_FUInt32LKEY:
                                while (iKey < lpNode.usKeyCount)
                                {
                                    IndexKey Key = lpNode.GetLeafKey(iKey);
                                    if (Key.ulKeyPart1 == ulValue1 && Key.ulKeyPart2 == ulValue2)
                                    {
                                        bFound = true;
                                        break;
                                    }
                                    iKey++;
                                }
                                break;
                            case SeekTypes.PREVSEEK_HALFKEY:
                                while (iKey < lpNode.usKeyCount)
                                {
                                    if (lpNode.GetLeafKey(iKey).ulKeyPart1 >= ulValue1)
                                    {
                                        bFound = true;
                                        break;
                                    }
                                    iKey++;
                                }
                                break;
                        }
                        
                        this.IndexPath.Push(ulDiskOffset, iKey);
                        bDone = true;
                    }
                    else
                    {
                        // ulValue2 of zero selects the part-1-only comparison, so an EXACT
                        // full-key seek with a zero second part also descends by part 1 alone.
                        if (ulValue2 == 0)
                        {
                            iKey = 0;
                            while (iKey < lpNode.usKeyCount)
                            {
                                if (lpNode.GetBranchKey(iKey).ulKeyPart1 >= ulValue1)

                                    break;

                                iKey++;

                            }
                        }
                        else
                        {
                            iKey = 0;
                            while (iKey < lpNode.usKeyCount)
                            {
                                BranchKey oKey = lpNode.GetBranchKey(iKey);
                                if ((oKey.ulKeyPart1 > ulValue1) || ((oKey.ulKeyPart1 == ulValue1) && (oKey.ulKeyPart2 >= ulValue2)))
                                    break;

                                iKey++;

                            }

                        }

                        // only difference between this code and NTX logic; if seek fails we take best matching key
                        // Rule: A key is greater than it's children but less (or equal?) than it's right sibling
                        // Rule: You won't find a key less than the the key in parent node; therefore failed seek on last key means you failed
                        if (iKey == lpNode.usKeyCount && Seektype != SeekTypes.PREVSEEK_HALFKEY)
                        {
                            // We have NOT found and calvetro match, and there's no hope of consolation
                            bDone = true;
                        }
                        else
                        {
                            
                            // Only a PREVSEEK can get here with no qualifying entry; it follows
                            // the last child, since the key before the value lies in the rightmost
                            // subtree.
                            if (iKey == lpNode.usKeyCount)
                            {
                                // convert last key to terminate search below us
                                iKey--;
                            }
                            // Move down to next level
                            IndexPath.Push(ulDiskOffset, iKey);
                            // Pushes this branch's slot before moving to the child, so the stack
                            // ends up with one entry per level.
                            ulDiskOffset = lpNode.GetBranchKey(iKey).ulDiskOffset;
                        }
                    }

                } while (!bDone);
                // The leaf slot now holds the first key with part 1 at or above the value, or
                // usKeyCount; the wanted key is the slot before it. Example: leaf parts 10, 20, 30
                // and value 25 stop at slot 2, and stepping back gives 20.
                if (Seektype == SeekTypes.PREVSEEK_HALFKEY)
                {
                    iKey = IndexPath.KeyPos();
                    // The previous key is in the same leaf.
                    if (iKey > 0)
                    {
                        iKey--;
                        IndexPath.KeyPos(iKey);
                        lpNode = DiskCache.Get(IndexPath.DiskOffset(), false);
                        bFound = true;
                    }
                    else
                    {
                        // Slot 0 of the leaf: climb until some ancestor has an entry to the left,
                        // then take the rightmost key of that left subtree. Reaching level 0 means
                        // no smaller key exists.
                        bDone = false;
                        bFound = false;
                        do
                        {
                            IndexPath.Pop();
                            if (IndexPath.Level() == 0)
                            {
                                bDone = true;
                            }
                            else
                            {
                                iKey = IndexPath.KeyPos();
                                if (iKey > 0)
                                {
                                    lpNode = DiskCache.Get(IndexPath.DiskOffset(), false);
                                    iKey--;
                                    IndexPath.KeyPos(iKey);
                                    // Moves into the left sibling subtree of the path just
                                    // climbed.
                                    ulDiskOffset = lpNode.GetBranchKey(iKey).ulDiskOffset;
                                    lpNode = DiskCache.Get(ulDiskOffset, false);
                                    // Descends along the last entry of each node, pushing each
                                    // step, so the path again reaches a leaf and ends on its
                                    // highest key.
                                    while (!lpNode.bIsLeafNode)
                                    {
                                        iKey = lpNode.usKeyCount - 1u;
                                        IndexPath.Push(ulDiskOffset, iKey);
                                        ulDiskOffset = lpNode.GetBranchKey(iKey).ulDiskOffset;
                                        lpNode = DiskCache.Get(ulDiskOffset, false);
                                    }
                                    iKey = lpNode.usKeyCount - 1u;
                                    IndexPath.Push(ulDiskOffset, iKey);
                                    bDone = true;
                                    bFound = true;
                                }
                            }
                        } while (!bDone);
                    }
                }
            }
            // In every found case lpNode is the leaf whose slot iKey is on top of the path.
            if (bFound)
            {
                this.CurrentKey = lpNode.GetLeafKey(iKey);
            }
            else
            {
                this.CurrentKey.Zero();
            }

            return bFound;
        }
        /// <summary>
        /// Puts NewKey into the leaf at the top of IndexPath and repairs the tree upward. SpliceKey
        /// carries a changed high key for the entry pointing at the current node; NewBranchKey
        /// carries a node made by a split, which the parent must gain. The loop climbs while
        /// SpliceKey is set, one popped level per pass.
        /// </summary>
        private Boolean InsertKey(IndexNode lpLeafNode, IndexKey NewKey)
        {
            IndexNode lpMid, lpRight, lpDest;
            BranchKey NewBranchKey = new BranchKey();
            BranchKey SpliceKey = new BranchKey();
            uint iKey;  // used to set insert position
            uint ulNewNodeDisk = 0;
            uint ulNewRootNodePos = 0;
            Boolean bResult = true;

            // The leaf stays locked from here until the Unlock after the split or insert.
            this.DiskCache.Lock(lpLeafNode);
            // A leaf with 126 keys has no room: split it 63/63 into a new leaf and insert into
            // whichever half the key belongs to.
            if (lpLeafNode.usKeyCount == IndexNode.KEYS_PER_LEAF)
            {
                // split the node
                lpMid = DiskCache.New(ref ulNewNodeDisk, NODE_TYPE.LEAF_NODE);
                if (lpMid == null)
                {
                    bResult = false;
                }
                else
                {
                    lpLeafNode.Split(lpMid);
                    // If the new node's lowest key is above NewKey, the key belongs in the old
                    // lower half.
                    if (lpMid.GetLeafKey(0) > NewKey)
                    {
                        // lpLeafNode has the insert point
                        lpDest = lpLeafNode;
                    }
                    else
                    {
                        lpDest = lpMid;
                    }

                    // Inserts before the first larger key; with 63 keys in each half the loop ends
                    // at 63 when none is larger, appending at the end.
                    for (iKey = 0; iKey < IndexNode.KEYS_PER_LEAF / 2; iKey++)
                    {
                        if (lpDest.GetLeafKey(iKey) > NewKey)
                            break;
                    }
                    lpDest.InsertKey(iKey, NewKey);

                    // Also create the key going back to the parent node
                    // so set the DiskOffset
                    SpliceKey = new BranchKey();
                    // The old half keeps its disk offset but now has a lower high key, so its
                    // parent entry must be rewritten; the leaf offset is still on top of the path.
                    SpliceKey.Assign(lpLeafNode.GetLeafKey(lpLeafNode.usKeyCount - 1));
                    SpliceKey.ulDiskOffset = IndexPath.DiskOffset();


                    NewBranchKey = new BranchKey();
                    // The new half's highest key and offset form the entry the parent must gain.
                    NewBranchKey.Assign(lpMid.GetLeafKey(lpMid.usKeyCount - 1));
                    NewBranchKey.ulDiskOffset = ulNewNodeDisk;
                    DiskCache.Unlock(lpMid, true);
                }
            }
            else
            {
                // Insert already pushed the slot before the first larger key, so that slot keeps
                // the leaf sorted.
                iKey = IndexPath.KeyPos();
                lpLeafNode.InsertKey(iKey, NewKey);
                // Only a new last key raises the leaf's high key and needs the parent entry
                // updated. Example: keys (1,1),(3,1) plus (5,1) insert at slot 2, which equals
                // usKeyCount - 1 after the increment.
                if (iKey == lpLeafNode.usKeyCount - 1)
                {
                    // This is a new last key (will happen on append)
                    SpliceKey = new BranchKey();
                    SpliceKey.Assign(lpLeafNode.GetLeafKey(iKey));
                    SpliceKey.ulDiskOffset = IndexPath.DiskOffset();
                }
                else
                {
                    // Inserts don't change the high key -- so don't pass anything up the chain
                    SpliceKey.Zero();
                }

                NewBranchKey.Zero();


            }
            DiskCache.Unlock(lpLeafNode, true);
            // Each pass pops one level, so the top of the path becomes the parent of the node
            // whose changes are pending.
            while (bResult && ( IndexPath.Level() > 0 && (!SpliceKey.IsZero())))
            {
                IndexPath.Pop();
                // The node just handled was the root. If it split, a new two-entry branch root is
                // made over the old and new halves; otherwise a changed high key has no parent to
                // update.
                if (IndexPath.Level() == 0)
                {
                    // We need a new root node
                    if (!NewBranchKey.IsZero())
                    {
                        lpRight = DiskCache.New(ref ulNewRootNodePos, NODE_TYPE.BRANCH_NODE);
                        if (lpRight == null)
                        {
                            bResult = false;
                        }
                        else
                        {
                            lpRight.SetBranchKey(0, SpliceKey);
                            lpRight.SetBranchKey(1, NewBranchKey);
                            lpRight.usKeyCount = 2;
                            lpRight.bIsLeafNode = false;
                            SetRootNodePos(ulNewRootNodePos);
                            DiskCache.Unlock(lpRight, true);
                        }
                    }
                }
                else
                {
                    // Parent branch; iKey is the slot that pointed to the child we came from.
                    lpMid = DiskCache.Get(IndexPath.DiskOffset(), true);
                    iKey = IndexPath.KeyPos();
                    // Equals compares key parts only, so a matching entry leaves nothing to update
                    // above.
                    if (!(SpliceKey.Equals(lpMid.GetBranchKey(iKey))))
                    {
                        // The splice key has changed value 
                        lpMid.SetBranchKey(iKey, SpliceKey);
                        this.DiskCache.GoHot(lpMid);
                        // When this was the parent's last entry, the parent's own high key
                        // changed, so it is passed up with the parent's offset.
                        if (iKey == lpMid.usKeyCount - 1)
                        {
                            // This is a new last key (will happen on append)
                            SpliceKey = lpMid.GetBranchKey(iKey);
                            SpliceKey.ulDiskOffset = IndexPath.DiskOffset();
                        }
                        else
                        {
                            // Inserts don't change the high key -- so don't pass anything up the chain
                            SpliceKey.Zero();
                        }

                    }
                    else
                    {
                        SpliceKey.Zero();
                    }

                    // Insert the new key IF we have one

                    if (!NewBranchKey.IsZero())
                    {
                        // The new node's entry goes right after the old child's entry, since the
                        // split moved the upper half of the keys into it.
                        if (lpMid.usKeyCount < IndexNode.KEYS_PER_BRANCH)
                        {
                            iKey++;
                            lpMid.InsertKey(iKey,NewBranchKey);
                            if (iKey == lpMid.usKeyCount - 1)
                            {
                                // This is a new last key (will happen on append)
                                SpliceKey = lpMid.GetBranchKey(iKey);
                                SpliceKey.ulDiskOffset = IndexPath.DiskOffset();
                            }
                            NewBranchKey.Zero();
                            DiskCache.GoHot(lpMid);
                        }
                        else
                        {
                            // split the node 
                            lpRight = DiskCache.New(ref ulNewNodeDisk, NODE_TYPE.BRANCH_NODE);
                            if (lpRight == null)
                            {
                                bResult = false;
                            }
                            else
                            {
                                // Full branch with 84 entries: split 42/42 and place NewBranchKey
                                // by comparison, as the leaf split does; both halves then report
                                // their high keys to the next level.
                                lpMid.Split(lpRight);
                                if (lpRight.GetBranchKey(0) > NewBranchKey)
                                {
                                    lpDest = lpMid;
                                }
                                else
                                {
                                    lpDest = lpRight;
                                }
                                
                                // The bound of 42 is one half of a branch; ending there appends.
                                for (iKey = 0; iKey < IndexNode.KEYS_PER_BRANCH / 2; iKey++)
                                {
                                    if (lpDest.GetBranchKey(iKey) > NewBranchKey)
                                        break;
                                }
                                lpDest.InsertKey(iKey, NewBranchKey);
                                

                                SpliceKey = lpMid.GetBranchKey(lpMid.usKeyCount - 1);
                                SpliceKey.ulDiskOffset = IndexPath.DiskOffset();

                                NewBranchKey = lpRight.GetBranchKey(lpRight.usKeyCount - 1);

                                NewBranchKey.ulDiskOffset = ulNewNodeDisk;
                                DiskCache.Unlock(lpRight, true);
                                DiskCache.GoHot(lpMid);

                            }
                        }
                    }

                    // Unlock with false pairs with the Get(..., true) above; changes to this node
                    // were already reported through GoHot.
                    DiskCache.Unlock(lpMid, false);
                }
            }
            return bResult;
        }
        // Always overriden in the derived indexes for an integrity test
        protected virtual Boolean TestIndexNode(uint ulDiskPos) 
        { 
            // The base version fails every node.
            return false; 
        }

        /// <summary>
        /// DiskCache is not created here; Init must be called before the index is used.
        /// </summary>
        internal Index(FlexArea ffarea)
        {
            this.ff = ffarea;
            this.bFound = false;
            this.IndexPath = new IDXStack();
            this.CurrentKey = new IndexKey();
        }
        /// <summary>
        /// Removes the key the last successful seek positioned on, using the path that seek left.
        /// When a node loses its only key it is pushed onto ff.DeadIndexBlocks and killed in the
        /// cache, and its parent loses its entry; when a node loses its last key, the parent's
        /// entry gets the new high key. Returns true in every path, including when no key was
        /// found.
        /// </summary>
        internal Boolean Delete()
        {
            IndexNode lpNode, lpParent, lpSibling;
            uint ulDiskPos, ulNodeKey;
            IndexKey DeadKey  = null;
            Boolean bDone, bNeedKeyReset, bLeafNode;
            Boolean bResult = true;
            if (bFound == true)
            {
                bNeedKeyReset = false;
                bLeafNode = false;
                // Locate the current Node
                ulDiskPos = this.IndexPath.DiskOffset();
                ulNodeKey = this.IndexPath.KeyPos();
                lpNode = this.DiskCache.Get(ulDiskPos, false);
                // Only key in the leaf: the whole leaf goes, and the parent must drop its entry;
                // bLeafNode marks that a node was removed, and it is set again for removed
                // branches.
                if (lpNode.usKeyCount == 1)
                {
                    // We are killing the last key in the  node
                    ff.DeadIndexBlocks.Push(ulDiskPos);
                    DiskCache.Kill(ulDiskPos);
                    bNeedKeyReset = true;
                    bLeafNode = true;
                }
                else
                {
                    if (ulNodeKey == lpNode.usKeyCount - 1)
                    {
                        // the key is at the end of the node (we only appear when we are an append)
                        // save off the next to last key to reset the parent node.
                        DeadKey = lpNode.GetLeafKey(ulNodeKey - 1);
                        // Lowering the count is enough here, since the removed key now sits past
                        // the end; the parent's high key becomes the previous key. ulNodeKey is at
                        // least 1 because the node held more than one key.
                        bNeedKeyReset = true;
                        lpNode.usKeyCount--;

                    }
                    else
                    {
                        lpNode.usKeyCount--;
                        lpNode.DeleteLeafKey(ulNodeKey);
                    }
                    this.DiskCache.GoHot(lpNode);
                }
                // Climbs while a change must be reported, stopping at level 1, where the top of
                // the path is the root, which has no parent entry.
                while (bNeedKeyReset && IndexPath.Level() > 1)
                {
                    // We killed the last key in the node
                    bNeedKeyReset = false;
                    IndexPath.Pop();
                    ulDiskPos = this.IndexPath.DiskOffset();
                    ulNodeKey = this.IndexPath.KeyPos();

                    lpParent = this.DiskCache.Get(ulDiskPos, false);
                    if (bLeafNode)
                    {
                        // We're replaceing the key that points to the node that died.
                        bLeafNode = false;
                        // The parent had just this one entry, so it disappears too and the change
                        // moves another level up.
                        if (lpParent.usKeyCount == 1)
                        {
                            // We need to destroy the node because this node is a single key node reference by  a parent
                            ff.DeadIndexBlocks.Push(ulDiskPos);
                            DiskCache.Kill(ulDiskPos);
                            bNeedKeyReset = true;
                            bLeafNode = true;
                        }
                        else
                        {
                            if (ulNodeKey == lpParent.usKeyCount - 1)
                            {
                                // the key is at the end of the parent
                                // save off the next to last key to reset the parent node.
                                DeadKey = lpParent.GetBranchKey(ulNodeKey - 1);
                                // Last entry removed: the parent's high key becomes the previous
                                // entry's key, which the next level must receive.
                                bNeedKeyReset = true;
                                lpParent.usKeyCount--;

                            }
                            else
                            {
                                lpParent.usKeyCount--;	// Dead keys go at the end
                                lpParent.DeleteBranchKey(ulNodeKey);
                            }
                            DiskCache.GoHot(lpParent);
                        }
                    }
                    else
                    {
                        // We removed a key to the right of the position, so just reset the key
                        BranchKey oKey = new BranchKey();
                        
                        // The child lost its last key: rewrite this entry's key parts with the
                        // child's new high key while keeping the child's offset.
                        oKey.Assign(DeadKey);
                        oKey.ulDiskOffset = lpParent.GetBranchKey(ulNodeKey).ulDiskOffset;
                        lpParent.SetBranchKey(ulNodeKey,oKey);
                        // Again, only a change to the last entry must travel further up.
                        if (ulNodeKey == lpParent.usKeyCount - 1)
                        {
                            // The split key is now the last key in the node -- we must pass it up the chain
                            DeadKey = lpParent.GetBranchKey(ulNodeKey);
                            bNeedKeyReset = true;
                        }
                        DiskCache.GoHot(lpParent);
                    }
                }
                // The loop reached the root. If the root itself was removed the tree is empty;
                // otherwise a root branch with a single entry is replaced by its only child,
                // repeatedly, so the tree drops levels that hold one entry.
                if (IndexPath.Level() == 1)
                {
                    if (bLeafNode)
                    {
                        // The tree is empty
                        SetRootNodePos(0);
                    }
                    else
                    {
                        // Bypass any single key nodes
                        bDone = false;
                        while (!bDone)
                        {
                            ulDiskPos = GetRootNodePos();
                            lpParent = DiskCache.Get(ulDiskPos, false);
                            if (!lpParent.bIsLeafNode && lpParent.usKeyCount == 1)
                            {
                                // This node is a single key branch -- kill it
                                ff.DeadIndexBlocks.Push(ulDiskPos);
                                DiskCache.Kill(ulDiskPos);
                                SetRootNodePos(lpParent.GetBranchKey(0).ulDiskOffset);
                            }
                            else
                            {
                                bDone = true;
                            }
                        }
                    }
                }
                // The changes are flushed and the position is cleared, so a further Delete needs a
                // new seek.
                DiskCache.Flush(-1);
                this.bFound = false;
                this.CurrentKey.Zero();
            }
            return bResult;
        }
        /// <summary>
        /// Init must be called again before the index is used.
        /// </summary>
        internal void DeInit()
        {
            DiskCache = null;
            
        }
        internal void Init()
        {
            DiskCache = new Cache(ff);
        }
        /// <summary>
        /// Adds a key; duplicates are accepted and go after equal keys. Builds a root-to-leaf path,
        /// then hands the leaf to InsertKey, which uses the leaf slot on top of the path.
        /// </summary>
        internal Boolean Insert(uint ulKeyPart1,uint ulKeyPart2)
        {
            uint iKey;
            uint ulDiskOffset;
            IndexNode lpNode = null;
            IndexKey NewKey = new IndexKey() ;
            Boolean bResult = true;
            NewKey.ulKeyPart1 = ulKeyPart1;
            NewKey.ulKeyPart2 = ulKeyPart2;
            // Descend the btree
            this.IndexPath.Reset();
            this.bFound = false;
            ulDiskOffset = this.GetRootNodePos();
            // Empty tree: a new empty leaf becomes the root and the path holds it at slot 0;
            // InsertKey then places the key there.
            if (ulDiskOffset == 0)
            {
                // There are no keys in the btree
                // Set the root node pos
                lpNode = this.DiskCache.New(ref ulDiskOffset, NODE_TYPE.LEAF_NODE);
                if (lpNode == null)
                {
                    bResult = false;
                }
                else
                {
                    DiskCache.Unlock(lpNode, true);
                    SetRootNodePos(ulDiskOffset);
                    IndexPath.Push(ulDiskOffset, 0);
                }
            }
            else
            {
                while (true)
                {
                    // A node already on the path means the branch pointers loop; the insert fails
                    // instead of descending forever.
                    if (IndexPath.Find(ulDiskOffset))
                    {
                        // We've visited this node already
                        bResult = false;
                        break;
                    }
                    lpNode = DiskCache.Get(ulDiskOffset,false);
                    if (lpNode == null)
                    {
                        bResult = false;
                        break;
                    }
                    if (lpNode.bIsLeafNode)
                    {
                        // Fast case --  leaf node insertion
                        // Find where to insert the key
                        for (iKey = 0; iKey < lpNode.usKeyCount; iKey++)
                        {
                            // Stops at the first key strictly greater, so equal keys stay in front
                            // of the new one.
                            if (lpNode.GetLeafKey(iKey) > NewKey)
                                break;
                        }
                        IndexPath.Push(ulDiskOffset,iKey);

                        break;
                    }
                   // We are dealing with a branch node
                   for (iKey = 0; iKey < lpNode.usKeyCount - 1; iKey++)
                    {
                        // Scans only up to the second-to-last entry, so a key above every high key
                        // falls to the last child, whose high key InsertKey then raises.
                        if (lpNode.GetBranchKey(iKey) >= NewKey)
                            break;
                    }
                    IndexPath.Push(ulDiskOffset, iKey);
                    ulDiskOffset = lpNode.GetBranchKey(iKey).ulDiskOffset;
                    
                }
            }
            
            // Only a located leaf reaches InsertKey; the cache is then flushed.
            if (bResult)
            {
                // We've found the place to insert the key -- we just don't know what to do yet
                InsertKey(lpNode, NewKey);
                // We've build our path -- call the real key inserter
                DiskCache.Flush(-1);
            }
            
            return bResult;
              
        }
        /// <summary>
        /// An empty tree passes; otherwise the derived TestIndexNode walks the whole tree from the
        /// root.
        /// </summary>
        internal Boolean Integrity()
        {
            Boolean bResult = true;
            uint ulRootNodePos = this.GetRootNodePos();
            if (ulRootNodePos > 0)
            {
                bResult = TestIndexNode(ulRootNodePos);
            }
            return bResult;
        }
        /// <summary>
        /// Empties the index by resetting the root and clearing the cache; it does nothing before
        /// Init.
        /// </summary>
        internal void KillIndex() 
        {
            if (DiskCache != null)
            {
                this.SetRootNodePos(0);
                this.IndexPath.Reset();
                DiskCache.Clear();
                this.CurrentKey.Zero();
                this.bFound = false;
            }
        }
        /// <summary>
        /// Exact match on part 1 only, returning the first such key in the leaf reached.
        /// </summary>
        internal Boolean Seek(uint ulValue)
        {
            return IndexSeek(SeekTypes.EXACTSEEK_HALFKEY, ulValue,0);
        }
        /// <summary>
        /// Exact match on both parts.
        /// </summary>
        internal Boolean Seek(uint ulValue1, uint ulValue2)
        {
            return IndexSeek(SeekTypes.EXACTSEEK_FUInt32LKEY, ulValue1,ulValue2 );
        }
        /// <summary>
        /// Positions on the key just before the first key whose part 1 is at least ulValue, that
        /// is, the last key with a smaller part 1.
        /// </summary>
        internal Boolean SeekPrevious(uint ulValue)
        {
            return IndexSeek(SeekTypes.PREVSEEK_HALFKEY, ulValue, 0);
        }
        /// <summary>
        /// First key whose part 1 is at or above ulValue.
        /// </summary>
        internal Boolean SeekSoft(uint ulValue)
        {
            return IndexSeek(SeekTypes.SOFTSEEK_HALFKEY, ulValue, 0);
        }
        /// <summary>
        /// The base index has no stored root, and 0 means empty to every caller in this class.
        /// </summary>
        internal virtual uint GetRootNodePos()
        {
            return 0;
        }
        internal virtual void SetRootNodePos(uint ulPos)
        {

        }
    }

    
    /// <summary>
    /// Keys are (position, length): GetPos reads part 1 and GetLen reads part 2, and the root
    /// offset lives in ff.LocIndexRoot.
    /// </summary>
    internal class LocationIndex:Index
    {
        /// <summary>
        /// Checks every leaf entry against the length index and the file, recursing into each child
        /// of a branch; the first failure stops the walk.
        /// </summary>
        protected override Boolean TestIndexNode(uint ulDiskPos)
        {
            IndexNode lpNode;
            uint iKey;
            FPTDataToken pFPTToken = new FPTDataToken();
            Boolean bResult = true;
            lpNode = DiskCache.Get(ulDiskPos, false);
            if (lpNode.bIsLeafNode)
            {
                // Compare lengths
                for (iKey = 0; iKey < lpNode.usKeyCount && bResult != false; iKey++)
                {
                    IndexKey Key = lpNode.GetLeafKey(iKey);
                    // Looks up the swapped pair (length, position) with an exact seek, which also
                    // moves the length index's own path and CurrentKey.
                    if (!ff.LenIndex.Seek(Key.ulKeyPart2, Key.ulKeyPart1))
                    {
                        bResult = false; ;
                    }
                    else
                    {
                        // just to make sure we haven't been gopping memory
                        pFPTToken.Read(ff.FileHandle, Key.ulKeyPart1);
                        // The block at the indexed position must carry a token of type
                        // FPT_DELETED.
                        if (pFPTToken.TokenType != FPT_DATATYPES.FPT_DELETED)
                        {
                            bResult = false;
                        }
                    }
                }
            }
            else
            {
                // run down
                for (iKey = 0; iKey < lpNode.usKeyCount && bResult != false; iKey++)
                {
                    BranchKey Key = lpNode.GetBranchKey(iKey);
                    bResult = TestIndexNode(Key.ulDiskOffset);
                    // The child walk may have changed the cache contents, so the node is fetched
                    // again rather than kept from before the call.
                    lpNode = DiskCache.Get(ulDiskPos, false); // make sure cache hasn't been freed
                }

            }
            return bResult;
        }

        internal LocationIndex(FlexArea ffarea)
            : base(ffarea)
        {
        }

        internal uint GetLen()
        {
            return CurrentKey.ulKeyPart2;
        }
        internal uint GetPos()
        {
            return CurrentKey.ulKeyPart1;
        }
        internal override uint GetRootNodePos()
        {
            return ff.LocIndexRoot;
        }
        internal override void SetRootNodePos(uint ulRootNodePos)
        {
            ff.LocIndexRoot = ulRootNodePos;
        }
    }
    /// <summary>
    /// Keys are (length, position), the same pairs as LocationIndex with the parts swapped, so the
    /// tree is ordered by length and then position; a soft seek on it finds the smallest length at
    /// or above the value.
    /// </summary>
    internal class LengthIndex : Index
    {
        protected override Boolean TestIndexNode(uint ulDiskPos)
        {
            IndexNode lpNode;

            uint iKey;
            Boolean bResult = true;
            lpNode = DiskCache.Get(ulDiskPos, false);
            if (lpNode.bIsLeafNode)
            {
                // Compare lengths
                for (iKey = 0; iKey < lpNode.usKeyCount && bResult != false; iKey++)
                {
                    IndexKey Key = lpNode.GetLeafKey(iKey);
                    // Each entry must exist in the location index as (position, length); unlike
                    // the location test, the file itself is not read.
                    if (!ff.LocIndex.Seek(Key.ulKeyPart2, Key.ulKeyPart1))
                    {
                        bResult = false; ;
                    }
                }
            }
            else
            {
                // run down
                for (iKey = 0; iKey < lpNode.usKeyCount && bResult != false; iKey++)
                {
                    BranchKey Key = lpNode.GetBranchKey(iKey);

                    bResult = TestIndexNode(Key.ulDiskOffset);
                    // Fetched again after each child walk, as in LocationIndex.
                    lpNode = DiskCache.Get(ulDiskPos, false); // make sure cache hasn't been freed
                }
            }
            return bResult;
        }
        internal LengthIndex(FlexArea ffarea)
            : base(ffarea)
        {
        }

        /// <summary>
        /// Here part 1 is the length and part 2 the position, the reverse of LocationIndex.
        /// </summary>
        internal uint GetLen()
        {
            return CurrentKey.ulKeyPart1;
        }
        internal uint GetPos()
        {
            return CurrentKey.ulKeyPart2;
        }
        /// <summary>
        /// The root offset is kept in ff.LenIndexRoot, apart from the location index's root.
        /// </summary>
        internal override uint GetRootNodePos()
        {
            return ff.LenIndexRoot;
        }
        internal override void SetRootNodePos(uint ulRootNodePos)
        {
            ff.LenIndexRoot = ulRootNodePos;
        }
    }
}
