/*
 * Wraps an error message string in a value type. Its equality, hashing and ordering all come from
 * that string, and a plain string can be used wherever an Error is expected.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Jaltazo.Utils
{
    public readonly struct Error : IEquatable<Error>, IComparable<Error>
    {
        /// <summary>
        /// A default Error, such as an empty array slot, has a null Value; Equals, CompareTo and
        /// GetHashCode on it then throw NullReferenceException.
        /// </summary>
        public string Value { get; }
        public Error([DisallowNull] string value)
        {
            Value = value;
        }

        public static implicit operator Error([DisallowNull] string value)
        {
            return new Error(value);
        }
        
        public int CompareTo(Error other)
        {
            // string.CompareTo orders by culture, but Equals compares ordinally. So two Errors can
            // compare as 0 and still be unequal.
            return Value.CompareTo(other.Value);
        }

        public static bool operator ==(Error value1, Error value2)
        {
            return value1.Equals(value2);
        }


        public static bool operator !=(Error value1, Error value2)
        {
            return !(value1.Equals(value2));
        }

        public bool Equals(Error other)
        {
            return Value.Equals(other.Value);
        }

        public override bool Equals(object obj)
        {
            return obj is Error e && Equals(e);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
