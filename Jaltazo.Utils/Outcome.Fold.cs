/*
 * Async folds that reduce an Outcome to one value, running the result function when the stored
 * value is a T, and otherwise the error function or a fixed fallback.
 */
using System;
using System.Collections.Immutable;
using System.Threading.Tasks;

namespace Jaltazo.Utils
{
    public readonly partial struct Outcome<T> : IEquatable<Outcome<T>>
    {
        public async Task<TOut> FoldAsync<TOut>(Func<T, TOut> resultFunc, Func<ErrorList, Task<TOut>> errorFunc) =>
            _value is T ? resultFunc(_value) : await errorFunc(_value);

        public async Task<TOut> FoldAsync<TOut>(Func<T, Task<TOut>> resultFunc, Func<ErrorList, TOut> errorFunc) =>
            _value is T ? await resultFunc(_value) : errorFunc(_value);

        /// <summary>
        /// The fallback is computed by the caller before this runs, even when the result branch is
        /// taken.
        /// </summary>
        public async Task<TOut> FoldAsync<TOut>(Func<T, Task<TOut>> resultFunc, TOut error) =>
            _value is T ? await resultFunc(_value) : error;
    }
}
