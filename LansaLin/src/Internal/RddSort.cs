using System;
using System.Collections;
#if XSHARP
    using XSharp;
#endif

namespace LansaLin.Internal
{
#region ORDERINFO-sort
    // /**********************************************************************************\
    // * Class:       RDDSort
    // *
    // * Prefix:      vodbs_
    // *
    // * Description: manage cached information for a sort operation
    // *
    // \**********************************************************************************/
    /// <summary>
    /// Support for cached SORT oerations.
    /// </summary>
    public class RddSort
    {
        DBSORTINFO m_lpSortInfo = null;
        uint m_uiRecCount = 0;
        object[] m_uiData = null;
        int iCurrent = 0, iSize = 0;
        /// <summary>
        /// Construct a cached information handler
        /// </summary>
        /// <param name="lpSortInfo">cached DBSORTINFO elements</param>
        /// <param name="uiRecCount">Number of records to be cached</param>
        public RddSort(DBSORTINFO lpSortInfo, uint uiRecCount)
        {
            m_lpSortInfo = lpSortInfo;
            m_uiRecCount = uiRecCount;
            m_uiData = new object[uiRecCount];
            iCurrent = 0;
            iSize = (int)uiRecCount;
        }

        /// <summary>
        /// Add an array of elements to be cached
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public Boolean Add(object o)
        {
            if (iCurrent < iSize)
            {
                m_uiData[iCurrent++] = o;
                return true;
            }
            else
                return false;
        }
        public Boolean Sort(IComparer ic)
        {
            try
            {
                Array.Sort(m_uiData, ic);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool Write(IRddSortWriter isw)
        {
            try
            {
                foreach(object o in m_uiData) 
                {
                    isw.SortWriter(m_lpSortInfo,o);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        public void Clear()
        {
            m_uiData = null;
            m_lpSortInfo = null;
            m_uiRecCount = 0;
            iCurrent = iSize = 0;
        }
    }
}

#endregion ORDERINFO-sort
