using System;


namespace Valreren.Framework.Utilities
{
    /// <summary>
    /// Utility class to be used when comparing arrays
    /// 
    /// There are two versions of EqualValues, one with and one without startIndex and length indexes
    /// When used without indexes, it is assumed that the arrays left and right have the same length in order that
    /// they are considered to be equal. If they don't have the same length, they are not considered equal and false is returned.
    /// 
    /// When used with indexes it is assumed that the arrays are longer than the indexes, in other words 
    /// startIndex + length must be smaller than the lenth of mthe arrays left and right. Tthe comparison the begins at startIndex
    /// and stops after length number of items have been compared.
    /// </summary>
    /// <example>
    /// Example on how ArrayComparer might be used
    /// 
    /// <code>
    /// {
    ///    var array1 = new char[] { 'a', 'b', 'c', 'd', 'e', 'f' };
    ///    var array2 = new char[] { 'x', 'y', 'c', 'd', 'e'};
    ///    if ( ArrayComparer.EqualValues(array1, array2, 2, 3))
    ///        Console.Writeline("Arrays are equal");
    /// }
    /// </code>  
    /// </example>
    public class ArrayComparer
    {

        /// <summary>
        /// Elements are compared with their own Equals, so a null element in left throws
        /// NullReferenceException. Two null arrays count as equal.
        /// </summary>
        static public bool EqualValues(Array left, Array right)
        {
            if (left == null && right != null) return false;
            if (left != null && right == null) return false;
            if (left == null && right == null) return true;

            if (left.Length != right.Length) return false;
            for (var index = 0; index < left.Length; ++index)
            {
                if (!left.GetValue(index).Equals(right.GetValue(index))) return false;
            }

            return true;
        }

        /// <summary>
        /// Only the range from startIndex to startIndex + length - 1 is compared. An end equal to
        /// the array length is allowed, and length 0 returns true.
        /// </summary>
        static public bool EqualValues(Array left, Array right, int startIndex, int length)
        {
            if (left == null && right != null) return false;
            if (left != null && right == null) return false;
            if (left == null && right == null) return true;

            // For example, with lengths 6 and 5, startIndex 2 and length 3, the end is 5 and this
            // passes. With length 4 it throws. A negative startIndex is not caught here and
            // GetValue throws instead.
            if (left.Length < (startIndex + length) || right.Length < (startIndex + length))
                throw new ArgumentException("Arrays are to short: " + left.Length + " " + right.Length + " " + startIndex + length);

            for (var index = startIndex; index < startIndex + length; ++index)
            {
                if (!left.GetValue(index).Equals(right.GetValue(index))) return false;
            }

            return true;
        }

        /// <summary>
        /// The checks follow the same order as EqualValues without a range, so only the first
        /// difference found is reported.
        /// </summary>
        static public string DescriptionOfDifference(Array left, Array right)
        {
            if (left == null && right != null) return "left is null, right is not null";
            if (left != null && right == null) return "left is not null, right is null";
            if (left == null && right == null) return "Arrays have equal values, both are null";

            if (left.Length != right.Length)
                return "length of left is " + left.Length + " length of right is " + right.Length;

            for (var index = 0; index < left.Length; ++index)
            {
                if (!left.GetValue(index).Equals(right.GetValue(index)))
                {
                    return "At index " + index + " value in left is(" + left.GetValue(index) + "), value in right is(" +
                           right.GetValue(index) + ")";
                }
            }

            return "Arrays have equal values";
        }


    }
}
