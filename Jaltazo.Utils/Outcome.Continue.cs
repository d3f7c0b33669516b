using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Jaltazo.Utils
{
    /// <summary>
    /// The results of an operation.<br/>
    /// <br/>
    /// An <see cref="Outcome{T}"/> can be used with a quick result, a requested processing (with a result),
    /// or an error.<br/>
    /// All three types are properly handled in a processing of an <see cref="Outcome{T}"/>.
    /// </summary>
    public readonly partial struct Outcome<T> : IEquatable<Outcome<T>>
    {
        /// <summary>
        /// Continue the processing of a previous operation. If the previous operation did not produce a quick result,
        /// no processings are called.
        /// </summary>
        public async Task<Outcome<TOut>> Continue<TOut>(Func<T, Task<Outcome<TOut>>> function)
        {
            if (_value is not T)
            {
                return _value;
            }

            return await function(_value);
        }

        /// <summary>
        /// Continue the processing of a previous operation. If the previous operation did not produce a quick result,
        /// no processings are called.
        /// </summary>
        public async Task<Outcome<TOut>> Continue<TOut, TExtra1>(Func<TExtra1, T, Task<Outcome<TOut>>> function,
            TExtra1 extra1)
        {
            if (_value is not T)
            {
                return _value;
            }

            return await function(extra1, _value);
        }

        /// <summary>
        /// Continue the processing of a previous operation. If the previous operation did not produce a quick result,
        /// no processings are called.
        /// </summary>
        public async Task<Outcome<TOut>> Continue<TOut, TExtra1, TExtra2>(Func<TExtra1, TExtra2, T, Task<Outcome<TOut>>> function,
            TExtra1 extra1, TExtra2 extra2)
        {
            if (_value is not T)
            {
                return _value;
            }

            return await function(extra1, extra2, _value);
        }

        /// <summary>
        /// Continue the processing of a previous operation. If the previous operation did not produce a quick result,
        /// no processings are called.
        /// </summary>
        public async Task<Outcome<TOut>> Continue<TOut, TExtra1, TExtra2, TExtra3>(Func<TExtra1, TExtra2, TExtra3, T, Task<Outcome<TOut>>> function,
            TExtra1 extra1, TExtra2 extra2, TExtra3 extra3)
        {
            if (_value is not T)
            {
                return _value;
            }

            return await function(extra1, extra2, extra3, _value);
        }
    }
}
