/*
 * Holds either a successful value of type T or an ErrorList of failures in one field and lets
 * callers chain steps on it. Implicit conversions from T, Error and ErrorList let a method return
 * any of them directly as an Outcome. Success and Bind run their function only when a value is
 * held; otherwise the same ErrorList passes into the new Outcome type. Failure runs its action
 * only when errors are held.
 */
using System;
using System.Collections.Immutable;

namespace Jaltazo.Utils
{
    public readonly partial struct Outcome<T> : IEquatable<Outcome<T>>
    {
        /// <summary>
        /// Typed dynamic so one field can hold a T or an ErrorList; the is T and is ErrorList tests
        /// below pick the case, and returning the field as Outcome&lt;TOut&gt; converts it at run
        /// time.
        /// </summary>
        private readonly dynamic _value;

        public Outcome(T value)
        {
            // Null is rejected, so a success always holds a value that the is T checks match.
            _value = value ?? throw new ArgumentNullException(nameof(value));
        }

        public Outcome(ErrorList value)
        {
            _value = value;
        }

        public Outcome(Error value)
        {
            // A single Error is wrapped in a new ErrorList, so every failure is stored the same
            // way.
            _value = new ErrorList(value);
        }

        public static implicit operator Outcome<T>(T value)
        {
            return new Outcome<T>(value);
        }

        public static implicit operator Outcome<T>(Error value)
        {
            return new Outcome<T>(value);
        }

        public static implicit operator Outcome<T>(ErrorList value)
        {
            return new Outcome<T>(value);
        }

        public bool Equals(Outcome<T> other) => _value.Equals(other._value);
        public bool Equals(T other) => _value is T && _value.Equals(other);
        public bool Equals(ErrorList other) => _value is ErrorList value && value.Equals(other);
        /// <summary>
        /// An Outcome argument compares held contents; any other non-null object is compared
        /// directly with the held T or ErrorList, and null gives false.
        /// </summary>
        public override bool Equals(object other) => other is Outcome<T> outcome ? Equals(outcome) : other != null && _value.Equals(other);

        public static bool operator ==(Outcome<T> value1, Outcome<T> value2) => value1.Equals(value2);
        public static bool operator !=(Outcome<T> value1, Outcome<T> value2) => !value1.Equals(value2);

        public static bool operator ==(Outcome<T> value1, T value2) => value1.Equals(value2);
        public static bool operator !=(Outcome<T> value1, T value2) => !value1.Equals(value2);

        public static bool operator ==(Outcome<T> value1, ErrorList value2) => value1.Equals(value2);
        public static bool operator !=(Outcome<T> value1, ErrorList value2) => !value1.Equals(value2);

        public static bool operator ==(Outcome<T> value1, object value2) => value1.Equals(value2);
        public static bool operator !=(Outcome<T> value1, object value2) => !value1.Equals(value2);

        /// <summary>
        /// Calls function with extra1 only, not with the held value.
        /// </summary>
        public Outcome<TOut> Success<TOut, TExtra1>(Func<TExtra1, Outcome<TOut>> function, TExtra1 extra1) => _value is T ? function(extra1) : _value;
        public Outcome<TOut> Success<TOut>(Func<Outcome<TOut>> function) => _value is T ? function() : _value;
        public Outcome<TOut> Success<TOut>(Func<T, Outcome<TOut>> function) => _value is T value ? function(value) : _value;

        public Outcome<T> Success(Action action)
        {
            if (_value is T)
            {
                action();
            }
            // Returns this unchanged so Success and Failure calls can be chained.
            return this;
        }

        public Outcome<T> Success(Action<T> action)
        {
            if (_value is T value)
            {
                action(value);
            }
            return this;
        }

        public Outcome<T> Success<TExtra1, TExtra2>(Action<TExtra1, TExtra2> action, TExtra1 extra1, TExtra2 extra2)
        {
            if (_value is T)
            {
                action(extra1, extra2);
            }
            return this;
        }

        public Outcome<T> Failure(Action action)
        {
            if (_value is ErrorList)
            {
                action();
            }
            return this;
        }

        public Outcome<T> Failure<TExtra1, TExtra2>(Action<TExtra1, TExtra2> action, TExtra1 extra1, TExtra2 extra2)
        {
            if (_value is ErrorList)
            {
                action(extra1, extra2);
            }
            return this;
        }

        public Outcome<T> Failure(Action<ErrorList> action)
        {
            if (_value is ErrorList errors)
            {
                action(errors);
            }
            return this;
        }

        /// <summary>
        /// For example, an Outcome&lt;int&gt; holding 5 bound to x =&gt; x.ToString() yields an
        /// Outcome&lt;string&gt; holding "5"; one holding errors skips the function and carries the
        /// same ErrorList forward.
        /// </summary>
        public Outcome<TOut> Bind<TOut>(Func<T, Outcome<TOut>> function) => _value is T value ? function(value) : _value;
        /// <summary>
        /// Extra arguments come before the held value in the function's parameters.
        /// </summary>
        public Outcome<TOut> Bind<TOut, TExtra1>(Func<TExtra1, T, Outcome<TOut>> function, TExtra1 extra1) => _value is T value ? function(extra1, value) : _value;
        public Outcome<TOut> Bind<TOut, TExtra1, TExtra2>(Func<TExtra1, TExtra2, T, Outcome<TOut>> function, TExtra1 extra1, TExtra2 extra2) => _value is T value ? function(extra1, extra2, value) : _value;
        public Outcome<TOut> Bind<TOut, TExtra1, TExtra2, TExtra3>(Func<TExtra1, TExtra2, TExtra3, T, Outcome<TOut>> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3) => _value is T value ? function(extra1, extra2, extra3, value) : _value;
    }
}
