/*
 * Extends Outcome<T> with chaining helpers that call the caller's function only when the stored
 * _value holds a T. Otherwise they turn the stored value into an Outcome of the new type without
 * calling the function. Bind and BindAsync take functions that return an Outcome themselves, so a
 * step can produce a new failure. Map and MapAsync take functions that return a plain result.
 * Overloads with up to four extra arguments pass those first, in the order given, and the value
 * last. Match reduces the outcome to one value of the caller's type.
 */
using System;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;

namespace Jaltazo.Utils
{
    public readonly partial struct Outcome<T> : IEquatable<Outcome<T>>
    {
        public Outcome<TOut> Bind<TOut, TExtra1, TExtra2, TExtra3, TExtra4>(Func<TExtra1, TExtra2, TExtra3, TExtra4, T, Outcome<TOut>> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4)
        {
            // The test is on _value's runtime type, and a null never matches `is T`, so a null
            // value takes the failure branch like an error does.
            return _value is T ?
                function(extra1, extra2, extra3, extra4, _value) :
                _value;
        }

        /// <summary>
        /// The function gets nothing from the success value. It runs as the next step only after a
        /// success, and its Outcome becomes the result.
        /// </summary>
        public Outcome<TOut> Bind<TOut>(Func<Outcome<TOut>> function)
        {
            return _value is T ? function() : _value;
        }

        public async Task<Outcome<TOut>> BindAsync<TOut>(Func<T, Task<Outcome<TOut>>> function)
        {
            // On failure nothing is awaited, so the returned task is already complete. An
            // exception thrown by function is stored in the task and rethrown when the caller
            // awaits it.
            return _value is T value ?
                await function(value) :
                _value;
        }

        public async Task<Outcome<TOut>> BindAsync<TOut, TExtra1>(Func<TExtra1, T, Task<Outcome<TOut>>> function, TExtra1 extra1)
        {
            return _value is T value ?
                await function(extra1, value) :
                _value;
        }

        public async Task<Outcome<TOut>> BindAsync<TOut, TExtra1, TExtra2>(Func<TExtra1, TExtra2, T, Task<Outcome<TOut>>> function, TExtra1 extra1, TExtra2 extra2)
        {
            return _value is T value ?
                await function(extra1, extra2, value) :
                _value;
        }

        public async Task<Outcome<TOut>> BindAsync<TOut, TExtra1, TExtra2, TExtra3>(Func<TExtra1, TExtra2, TExtra3, T, Task<Outcome<TOut>>> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3)
        {
            return _value is T value ?
                await function(extra1, extra2, extra3, value) :
                _value;
        }

        public async Task<Outcome<TOut>> BindAsync<TOut, TExtra1, TExtra2, TExtra3, TExtra4>(Func<TExtra1, TExtra2, TExtra3, TExtra4, T, Task<Outcome<TOut>>> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4)
        {
            return _value is T value ?
                await function(extra1, extra2, extra3, extra4, value) :
                _value;
        }

        public Outcome<TOut> Map<TOut>(Func<T, TOut> function)
        {
            // Unlike Bind, function returns a bare TOut, which the return converts to
            // Outcome<TOut>, so a Map step cannot introduce a failure.
            return _value is T ?
                function(_value) :
                _value;
        }

        public Outcome<TOut> Map<TExtra1, TOut>(Func<TExtra1, T, TOut> function, TExtra1 extra1)
        {
            // For example, Map((factor, x) => x * factor, 3) on a success of 4 yields a success of
            // 12. On a failure it returns the failure and the lambda never runs.
            return _value is T ?
                function(extra1, _value) :
                _value;
        }

        public Outcome<TOut> Map<TExtra1, TExtra2, TOut>(Func<TExtra1, TExtra2, T, TOut> function, TExtra1 extra1, TExtra2 extra2)
        {
            return _value is T ?
                function(extra1, extra2, _value) :
                _value;
        }

        public Outcome<TOut> Map<TExtra1, TExtra2, TExtra3, TOut>(Func<TExtra1, TExtra2, TExtra3, T, TOut> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3)
        {
            return _value is T ?
                function(extra1, extra2, extra3, _value) :
                _value;
        }

        public Outcome<TOut> Map<TExtra1, TExtra2, TExtra3, TExtra4, TOut>(Func<TExtra1, TExtra2, TExtra3, TExtra4, T, TOut> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4)
        {
            return _value is T ?
                function(extra1, extra2, extra3, extra4, _value) :
                _value;
        }

        public async Task<Outcome<TOut>> MapAsync<TOut>(Func<T, Task<TOut>> function)
        {
            // Only a success is awaited, and the awaited TOut is converted into a successful
            // Outcome<TOut>.
            return _value is T value ?
                await function(value) :
                _value;
        }

        public async Task<Outcome<TOut>> MapAsync<TExtra1, TOut>(Func<TExtra1, T, Task<TOut>> function, TExtra1 extra1)
        {
            return _value is T value ?
                await function(extra1, value) :
                _value;
        }

        public async Task<Outcome<TOut>> MapAsync<TExtra1, TExtra2, TOut>(Func<TExtra1, TExtra2, T, Task<TOut>> function, TExtra1 extra1, TExtra2 extra2)
        {
            return _value is T value ?
                await function(extra1, extra2, value) :
                _value;
        }

        public async Task<Outcome<TOut>> MapAsync<TExtra1, TExtra2, TExtra3, TOut>(Func<TExtra1, TExtra2, TExtra3, T, Task<TOut>> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3)
        {
            return _value is T value ?
                await function(extra1, extra2, extra3, value) :
                _value;
        }

        public async Task<Outcome<TOut>> MapAsync<TExtra1, TExtra2, TExtra3, TExtra4, TOut>(Func<TExtra1, TExtra2, TExtra3, TExtra4, T, Task<TOut>> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4)
        {
            return _value is T value ?
                await function(extra1, extra2, extra3, extra4, value) :
                _value;
        }

        public TOut Match<TOut>([DisallowNull] TOut result, [DisallowNull] TOut error)
        {
            // Both arguments are evaluated by the caller before this runs, whichever one is
            // returned. The errorFunc overload avoids that cost and also exposes the errors.
            return _value is T ? result : error;
        }

        public TOut Match<TOut>([DisallowNull] TOut result, Func<ErrorList, TOut> errorFunc)
        {
            // errorFunc runs only on failure and receives the stored value as an ErrorList.
            return _value is T ? result : errorFunc(_value);
        }
    }
}
