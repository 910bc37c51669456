/*
 * Holds up to three index nodes from the flex file in memory, each slot tagged with its file
 * position, a lock count and an access count. Get looks a node up by position; on a miss it evicts
 * the least-used unlocked slot, writing it back first if it is hot, and then reads the node from
 * the file. New evicts the same way but takes its position from the dead index block list or by
 * growing the file. Lock, Unlock, GoHot and Kill find a slot by node object or by position.
 * Changes reach the file only through Flush, which runs on eviction or is called with
 * CACHE_FLUSH_ALL.
 */
using System;
using System.IO;

namespace LansaLin.FlexFile
{
	class Cache
	{
		internal const int CACHE_BLOCKS = 3;
		internal const int CACHE_FLUSH_ALL = -1;
		internal const int CACHE_GO_HOT = 1;
		internal const int CACHE_LOCK = 1;
		internal const int NO_FIND = -1;
		internal const uint UINT_MAX = uint.MaxValue;

		/// <summary>
		/// Fixed set of CACHE_BLOCKS slots, replaced wholesale by Clear; a slot whose position is 0
		/// counts as free and is skipped by Flush.
		/// </summary>
		CacheBlock[] lpBlocks;
		FlexArea m_ff;
		internal class CacheBlock
		{
			internal CacheBlock()
			{
				Node = new IndexNode();
			}
			internal IndexNode Node;
			internal uint ulFilepos;
			internal uint uiLockCount;
			internal uint uiAccessCount;
		};


		/// <summary>
		/// Linear scan returning the first slot holding this file position, or NO_FIND.
		/// </summary>
		int FindBlock(uint ulFilepos)
		{
			int iBlock;
			int iRetValue = NO_FIND;
			for (iBlock = 0; iBlock < CACHE_BLOCKS; iBlock++)
			{
				if (lpBlocks[iBlock].ulFilepos == ulFilepos)
				{
					iRetValue = iBlock;
					break;
				}
			}
			return iRetValue;
		}

		/// <summary>
		/// Finds the slot by the node object it holds, so callers must pass the node they got from
		/// Get or New, not a copy.
		/// </summary>
		int FindBlock(IndexNode lpNode)
		{
			int iBlock;
			int iRetValue = NO_FIND;
			for (iBlock = 0; iBlock < CACHE_BLOCKS; iBlock++)
			{
				if (lpBlocks[iBlock].Node == lpNode)
				{
					iRetValue = iBlock;
					break;
				}
			}
			return iRetValue;
		}


		/// <summary>
		/// Picks the eviction victim: the unlocked slot with the lowest access count, taking a
		/// zero-count slot at once. Example: counts 5, 2, 7 with slot 1 locked gives slot 0, since
		/// 7 is not below 5.
		/// </summary>
		int LRUBlock()
		{
			uint uiLowestAccess = UINT_MAX;
			int iLowestBlock = NO_FIND;
			for (int iCurrent = 0; iCurrent < CACHE_BLOCKS; iCurrent++)
			{
				// Locked blocks are never chosen; if all three are locked the result is NO_FIND,
				// which callers check for.
				if (lpBlocks[iCurrent].uiLockCount == 0)
				{
					if (lpBlocks[iCurrent].uiAccessCount == 0)
					{
						iLowestBlock = iCurrent;
						break;
					}
					if (lpBlocks[iCurrent].uiAccessCount < uiLowestAccess)
					{
						uiLowestAccess = lpBlocks[iCurrent].uiAccessCount;
						iLowestBlock = iCurrent;
					}
				}
			}
			return iLowestBlock;
		}

		/// <summary>
		/// Bumps a slot's use count; at the ceiling it rebases instead. Example: counts MAX, 10, 0
		/// subtract 10 from nonzero counts, giving MAX-10, 0, 0, and the named slot is not
		/// incremented in that call.
		/// </summary>
		void IncrementAccessCount(int iBlockNo)
		{
			if (lpBlocks[iBlockNo].uiAccessCount == UINT_MAX)
			{
				/* We are maxed out on access, we must decrement all counts by the
				 * lowest one.
				 */
				uint uiDecrementBy = UINT_MAX;
				int iBlock;
				for (iBlock = 0; iBlock < CACHE_BLOCKS; iBlock++)
				{
					if (lpBlocks[iBlock].uiAccessCount > 0 && lpBlocks[iBlock].uiAccessCount < uiDecrementBy)
					{
						uiDecrementBy = lpBlocks[iBlock].uiAccessCount;
					}
				}
				for (iBlock = 0; iBlock < CACHE_BLOCKS; iBlock++)
				{
					if (lpBlocks[iBlock].uiAccessCount > 0)
					{
						lpBlocks[iBlock].uiAccessCount -= uiDecrementBy;
					}
				}
			}
			else
			{
				lpBlocks[iBlockNo].uiAccessCount++;
			}
		}

		/// <summary>
		/// Every slot starts with an empty node at position 0 with zero counts, so the first misses
		/// fill slots in order.
		/// </summary>
		internal Cache(FlexArea ff) 
		{
			m_ff = ff;
			lpBlocks = new CacheBlock[CACHE_BLOCKS];
			for (int i = 0; i < CACHE_BLOCKS; i++)
			{
				lpBlocks[i] = new CacheBlock();
			}
		}

		internal IndexNode Get(uint ulFilepos, bool bLock)
		{
			int iBlock = FindBlock(ulFilepos);
			// Statistics hook; it has an empty body.
			UPDATE_STATS(iBlock);
			IndexNode lpData;
			if (iBlock == NO_FIND)
			{
				iBlock = LRUBlock();
				if (iBlock == NO_FIND)
				{
					// All slots are locked, so there is nowhere to load the node.
					return null;
				}
				// Writes the victim back if hot before its slot is overwritten.
				Flush(iBlock);
				m_ff.FileHandle.Seek(ulFilepos, System.IO.SeekOrigin.Begin);
				lpData = new IndexNode();
				// If the read fails the slot keeps its old contents, and null is
				// returned.
				if (lpData.Read(m_ff.FileHandle))
				{
					lpData.bIsHot = false;
					lpBlocks[iBlock].Node = lpData;
					lpBlocks[iBlock].ulFilepos = ulFilepos;
					// Set rather than incremented because the slot is newly filled.
					lpBlocks[iBlock].uiLockCount = (uint)(bLock ? CACHE_LOCK : 0);
					lpBlocks[iBlock].uiAccessCount = CACHE_GO_HOT;
				}
				else
				{
					return null;
				}
			}
			else
			{
				// Hit path: each lock taken here needs a matching Unlock, or LRUBlock can never
				// evict this slot.
				IncrementAccessCount(iBlock);
				if (bLock)
				{
					lpBlocks[iBlock].uiLockCount++;
				}
			}
			lpData = lpBlocks[iBlock].Node;
			return lpData;
		}

		internal void Lock(IndexNode lpNode)
		{
			int iBlock = FindBlock(lpNode);
			UPDATE_STATS(iBlock);
			if (iBlock != NO_FIND)
			{
				lpBlocks[iBlock].uiLockCount++;
				IncrementAccessCount(iBlock);
			}
		}

		/// <summary>
		/// Evicts a slot and sets up a fresh node there; its file position is returned through
		/// ulpDataPos.
		/// </summary>
		internal IndexNode New(ref uint ulpDataPos, NODE_TYPE nodetype)
		{
			uint pos, newsize, remainder;

			int iBlock = LRUBlock();
			if (iBlock == NO_FIND)
			{
				return null;
			}
			Flush(iBlock);
			// allocate new block, either from unused Flex block or from end of file
			if (m_ff.DeadIndexBlocks.Count > 0)
			{
				// Reuses the lowest freed index block position before growing the file.
				pos = m_ff.DeadIndexBlocks.PopSmallest();
			}
			else
			{//no unused index blocks
			 //round up to next block boundary
				pos = m_ff.RoundUpToBlockSize((uint)m_ff.FileHandle.Length);
				// adjust length
				remainder = m_ff.CalcBlockRemainder(1018u);
				// The file grows to the rounded-up old end plus 1018 bytes plus whatever
				// CalcBlockRemainder returns for that size.
				newsize = pos + 1018u + remainder;
				try
				{
					m_ff.FileHandle.SetLength(newsize);
					m_ff.SetNewFileLength(newsize);
				}
				catch(Exception e)
				{
					// If Error returns, the slot is still set up at pos below.
					m_ff.Error(FLEX_ERR.ERR_WRITE, FLEXAPI_ERR.E_WRITE_FAILED,FLEXAPI_ERR.E_WRITE_FAILED,e);
				}
			}
			lpBlocks[iBlock].Node = new IndexNode();
			// Marked hot so the next Flush writes it to disk even if the caller never changes it.
			lpBlocks[iBlock].Node.bIsHot = true;

			// set its attributes
			lpBlocks[iBlock].Node.Init(nodetype);
			lpBlocks[iBlock].ulFilepos = pos;
			// Returned locked; the caller must Unlock it before the slot can be evicted.
			lpBlocks[iBlock].uiLockCount = CACHE_LOCK;
			lpBlocks[iBlock].uiAccessCount = CACHE_GO_HOT;
			ulpDataPos = pos;
			return lpBlocks[iBlock].Node;
		}

		/// <summary>
		/// Drops one lock; bGoHot marks the node so a later Flush writes it.
		/// </summary>
		internal void Unlock(IndexNode lpData, bool bGoHot)
		{
			int iBlock = FindBlock(lpData);
			UPDATE_STATS(iBlock);
			if (iBlock != NO_FIND)
			{
				lpBlocks[iBlock].uiLockCount--;
				if (bGoHot)
				{
					lpBlocks[iBlock].Node.bIsHot = true;
				}
			}
		}
		internal void GoHot(IndexNode lpNode)
		{
			int iBlock = FindBlock(lpNode);
			UPDATE_STATS(iBlock);
			if (iBlock != NO_FIND)
			{
				lpBlocks[iBlock].Node.bIsHot = true;
				IncrementAccessCount(iBlock);
			}
		}
		/// <summary>
		/// Writes back one slot, or all of them with CACHE_FLUSH_ALL. The hot flag is cleared only
		/// after a successful write, so a failed node is tried again on the next flush.
		/// </summary>
		internal void Flush(int iEntry)
		{
			int iBlock, iEnd;
			if (iEntry == CACHE_FLUSH_ALL)
			{
				iEntry = 0;
				iEnd = CACHE_BLOCKS - 1;
			}
			else
			{
				iEnd = iEntry;
			}
			for (iBlock = iEntry; iBlock <= iEnd; iBlock++)
			{
				if (lpBlocks[iBlock].ulFilepos > 0 && lpBlocks[iBlock].Node != null && lpBlocks[iBlock].Node.bIsHot)
				{
					m_ff.FileHandle.Seek(lpBlocks[iBlock].ulFilepos, System.IO.SeekOrigin.Begin);
					if (lpBlocks[iBlock].Node.Write(m_ff.FileHandle))
					{
						lpBlocks[iBlock].Node.bIsHot = false;
					}
				}
			}
		}
		/// <summary>
		/// Replaces every slot with a fresh one without calling Flush.
		/// </summary>
		internal void Clear()
		{
			lpBlocks = new CacheBlock[CACHE_BLOCKS];
			for (int i = 0; i < CACHE_BLOCKS; i++)
			{
				lpBlocks[i] = new CacheBlock();
			}
			RESET_STATS();
		}
		/// <summary>
		/// Frees the slot: position 0 and zero counts make LRUBlock choose it first, and clearing
		/// hot stops Flush from writing the node.
		/// </summary>
		internal void Kill(uint ulFilepos)
		{
			int iBlock = FindBlock(ulFilepos);
			UPDATE_STATS(iBlock);
			if (iBlock != NO_FIND)
			{
				lpBlocks[iBlock].Node.bIsHot = false;
				lpBlocks[iBlock].ulFilepos = 0;
				lpBlocks[iBlock].uiLockCount = 0;
				lpBlocks[iBlock].uiAccessCount = 0;
			}
		}
		
		void UPDATE_STATS(int iBlock)
		{
		}
		void RESET_STATS()
		{
		}

	}
}
