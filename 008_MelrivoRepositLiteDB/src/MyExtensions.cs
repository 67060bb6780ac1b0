/*
 * Counts words, treating spaces, periods and question marks as separators.
 */
using System;

namespace Melrivo.Reposit.LiteDB
{
    public static class MyExtensions
    {
        public static int WordCount(this String str)
        {
            return str.Split(new char[] { ' ', '.', '?' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }
    }
}
