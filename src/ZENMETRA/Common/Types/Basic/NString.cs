/*
 * Wraps a single string so it can stand in for one. Implicit conversions run both ways, and
 * equality, hashing and ordering defer to the wrapped text. The IConvertible members forward that
 * text to Convert, and enumeration yields its characters. Converting a string to NString builds a
 * new wrapper each time, so the equality operators compare text, not references.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZENMETRA.Common.Types.Basic
{
    public class NString : IComparable,
                       ICloneable,
                       IConvertible,
                       IComparable<string>,
                       IEnumerable<char>,
                       IEnumerable,
                       IEquatable<string>
    {        
        /// <summary>
        /// Read-only view of the wrapped text; the implicit string conversion and the comparison
        /// operators read through it.
        /// </summary>
        public string InternalStr { get { return fInternalStr; } }

        /// <summary>
        /// Starts as the empty string, but each constructor overwrites it; the string constructor
        /// stores its argument exactly as given.
        /// </summary>
        private string fInternalStr = "";

        public NString(char[] value)
        {
            // Copies the characters into a new string; a null array yields the empty string, as
            // the string constructor does.
            this.fInternalStr = new string(value);
        }

        public NString(string value) : base()
        {
            this.fInternalStr = value;
        }        

        public static implicit operator string(NString s)
        {
            return s.InternalStr;
        }

        public static implicit operator NString(string s)
        {
            return new NString(s);
        }

        public static bool operator ==(NString a, NString b)
        {
            // Compares text ordinally, so two separately built wrappers of "abc" are equal.
            return (a.InternalStr == b.InternalStr);
        }

        public static bool operator !=(NString a, NString b)
        {
            return (a.InternalStr != b.InternalStr);
        }

        public override int GetHashCode()
        {
            // Hashes the text, so an NString and a plain string with equal text get the same hash,
            // matching Equals.
            return fInternalStr.GetHashCode();
        }

        /// <summary>
        /// Compares the inner string with obj, or with obj's inner string when obj is an NString,
        /// so both an NString and a plain string with the same text are equal to this one.
        /// </summary>
        public override bool Equals(object obj)
        {
            return fInternalStr.Equals(obj is NString other ? other.InternalStr : obj);
        }

        /// <summary>
        /// An NString is compared by its inner string; other objects that are not strings throw
        /// ArgumentException, because string.CompareTo accepts only strings or null.
        /// </summary>
        public int CompareTo(object obj)
        {
            return fInternalStr.CompareTo(obj is NString other ? other.InternalStr : obj);
        }
        
        public object Clone()
        {
            // Returns the wrapped string itself, typed as object, not a new NString.
            return fInternalStr.Clone();
        }

        public TypeCode GetTypeCode()
        {
            // Always TypeCode.String, since it is taken from the wrapped text.
            return fInternalStr.GetTypeCode();
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            // Each To* member converts the text with Convert and the given provider, so it throws
            // as Convert does on text it cannot read; for example "abc" to Int32 raises
            // FormatException.
            return Convert.ToBoolean(fInternalStr, provider);
        }

        public byte ToByte(IFormatProvider provider)
        {
            return Convert.ToByte(fInternalStr, provider);
        }

        public char ToChar(IFormatProvider provider)
        {
            return Convert.ToChar(fInternalStr, provider);
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            return Convert.ToDateTime(fInternalStr, provider);
        }

        public Decimal ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(fInternalStr, provider);
        }

        public double ToDouble(IFormatProvider provider)
        {
            return Convert.ToDouble(fInternalStr, provider);
        }

        public short ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(fInternalStr, provider);
        }

        public int ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(fInternalStr, provider);
        }

        public long ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(fInternalStr, provider);
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(fInternalStr, provider);
        }

        public float ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(fInternalStr, provider);
        }


        public string ToString(IFormatProvider provider)
        {
            return Convert.ToString(fInternalStr, provider);
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            // Converts the text to any target type that Convert.ChangeType supports, using the
            // provider for culture-dependent parsing.
            return Convert.ChangeType(fInternalStr, conversionType, provider);
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(fInternalStr, provider);
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            return Convert.ToUInt32(fInternalStr, provider);
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(fInternalStr, provider);
        }

        public int CompareTo(string other)
        {
            // Uses the current culture's ordering, unlike == and Equals, which compare ordinally.
            return fInternalStr.CompareTo(other);
        }

        public IEnumerator<char> GetEnumerator()
        {
            // The cast selects string's generic enumerator, so foreach over an NString yields its
            // chars one by one.
            return ((IEnumerable<char>)fInternalStr).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
             return fInternalStr.GetEnumerator();
        }


        public bool Equals(string other)
        {
            // Ordinal, case-sensitive comparison of the text; a null argument gives false.
            return fInternalStr.Equals(other);
        }        
    }
}
