/*
 * Holds a named text region between a start and an end offset, with an optional error message. It
 * compares with another region by offsets and name, prints itself as offsets, error and name, and
 * sorts by offsets.
 */
using System;

namespace BrideTo.Core
{
    /// <summary>
    /// Keeps track of the region outlining element.
    /// </summary>
    public class SynRegion : IComparable
    {
        public string Name;
        public int StartOffset;
        public int EndOffset;
        public string Error;

        public bool IsSame(SynRegion other)
        {
            // Error is not compared, so two regions that differ only in their error count as the
            // same.
            return (StartOffset == other.StartOffset && EndOffset == other.EndOffset && Name == other.Name);
        }

        public override string ToString()
        {
            if (Error != null)
            {
                return StartOffset + " " + EndOffset + " <Error " + Error + "> " + Name;
            }

            return StartOffset + " " + EndOffset + " " + Name;
        }

        /// <summary>
        /// comparison implements IComparable so regions will sort
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        int IComparable.CompareTo(object obj)
        {
            // Orders by start offset, then end offset: (5,9) sorts before (5,12), which sorts
            // before (6,7). Name is ignored, so regions with equal offsets compare as 0.
            SynRegion other = obj as SynRegion;
            if (StartOffset > other.StartOffset)
                return 1;
            if (StartOffset < other.StartOffset)
                return -1;
            if (EndOffset > other.EndOffset)
                return 1;
            if (EndOffset < other.EndOffset)
                return -1;
            return 0;
        }
    }

}
