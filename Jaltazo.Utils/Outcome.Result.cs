/*
 * Stores either a success value of type T or an ErrorList in one field and lets callers branch on
 * which kind it holds. Result and Error return the value and throw InvalidOperationException when
 * it is the other kind. The OnSuccess and OnError overloads run a callback only for the matching
 * kind, then return this outcome so calls can be chained. Match turns either kind into one result.
 */
using System;
using System.Collections.Immutable;
using System.Threading.Tasks;

namespace Jaltazo.Utils
{
    public readonly partial struct Outcome<T> : IEquatable<Outcome<T>>
    {
        /// <summary>
        /// The error state depends only on the stored value's runtime type, so an outcome holding
        /// neither kind reports IsError as false.
        /// </summary>
        public bool IsError => _value is ErrorList;

        public T Result
        {
            get
            {
                if (!(_value is T t))
                {
                    // The message reads Error, so if the stored value is neither T nor an
                    // ErrorList, that read throws its own exception instead.
                    throw new InvalidOperationException($"The operation was not successful. Errors: {Error}");
                }
                return t;
            }
        }

        public ErrorList Error
        {
            get
            {
                if (!(_value is ErrorList e))
                {
                    throw new InvalidOperationException("There are no errors.");
                }
                return e;
            }
        }

        public Outcome<T> OnSuccess(Action<T> action)
        {
            if (_value is T)
            {
                action(Result);
            }
            // The struct is returned by value, so a chain continues on a copy and the callback
            // cannot change the stored value.
            return this;
        }

        public Outcome<T> OnError(Action<ErrorList> action)
        {
            if (_value is ErrorList)
            {
                action(Error);
            }
            return this;
        }

        public async Task<Outcome<T>> OnSuccess(Func<T, Task> action)
        {
            if (_value is T)
            {
                await action(_value);
            }
            return this;
        }

        public async Task<Outcome<T>> OnError(Func<ErrorList, Task> action)
        {
            if (_value is ErrorList)
            {
                await action(Error);
            }
            return this;
        }

        /// <summary>
        /// extra1 is passed to the callback as an argument, so a lambda can receive state without
        /// capturing it.
        /// </summary>
        public Outcome<T> OnSuccess<TExtra1>(Action<TExtra1, T> action, TExtra1 extra1)
        {
            if (_value is T t)
            {
                action(extra1, t);
            }
            return this;
        }

        public async Task<Outcome<T>> OnSuccess<TExtra1>(Func<TExtra1, T, Task> action, TExtra1 extra1)
        {
            if (_value is T t)
            {
                await action(extra1, t);
            }
            return this;
        }

        public Outcome<T> OnError<TExtra1>(Action<TExtra1, ErrorList> action, TExtra1 extra1)
        {
            if (_value is ErrorList e)
            {
                action(extra1, e);
            }
            return this;
        }

        public async Task<Outcome<T>> OnError<TExtra1>(Func<TExtra1, ErrorList, Task> action, TExtra1 extra1)
        {
            if (_value is ErrorList e)
            {
                await action(extra1, e);
            }
            return this;
        }

        public TOut Match<TOut>(Func<T, TOut> resultFunc, Func<ErrorList, TOut> errorFunc)
        {
            if (_value is T t)
            {
                return resultFunc(t);
            }
            else if (_value is ErrorList e)
            {
                return errorFunc(e);
            }
            else
            {
                // Reached only when the stored value is neither T nor an ErrorList.
                throw new InvalidOperationException("We shouldn't get here...");
            }
        }

        public async Task<TOut> Match<TOut>(Func<T, Task<TOut>> resultFunc, Func<ErrorList, Task<TOut>> errorFunc)
        {
            if (_value is T)
            {
                return await resultFunc(_value);
            }
            else
            {
                return await errorFunc(_value);
            }
        }
    }
}
