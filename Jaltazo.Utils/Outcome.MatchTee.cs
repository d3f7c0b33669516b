using System;
using System.Threading.Tasks;
using static Jaltazo.Utils.Outcome;

namespace Jaltazo.Utils {
    #pragma warning disable IDE0019
  
    /// <summary>
    /// Discriminated union representing a successful result or a failure
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public readonly partial struct Outcome<T> : IEquatable<Outcome<T>> {
        /// <summary>
        /// Pattern matching (rendezvous)
        /// </summary>
        /// <typeparam name="TOut"></typeparam>
        /// <param name="resultFunc"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public TOut Match<TOut>(Func<T, TOut> resultFunc, [System.Diagnostics.CodeAnalysis.DisallowNull] TOut error) {
            var _value = this._value;
            TOut localFunction(Func<T, TOut> resultFunc) {
                return _value switch {
                    T value => resultFunc(value),
                    _ => error
                };
            }

            return localFunction(resultFunc);
        }

        /// <summary>
        /// Async pattern matching (rendezvous)
        /// </summary>
        /// <typeparam name="TOut"></typeparam>
        /// <param name="result"></param>
        /// <param name="errorFunc"></param>
        /// <returns></returns>
        public async Task<TOut> MatchAsync<TOut>([System.Diagnostics.CodeAnalysis.DisallowNull] TOut result, Func<ErrorList, Task<TOut>> errorFunc)
        {
            var _value = this._value;
            async Task<TOut> localFunction(TOut result, Func<ErrorList, Task<TOut>> errorFunc)
            {
                return _value switch
                {
                    ErrorList errorList => await errorFunc(errorList),
                    T => result,
                    _ => throw new InvalidOperationException("Outcome BUG: _value is neither T nor ErrorList.")
                };
            }

            return await localFunction(result, errorFunc);
        }

        /// <summary>
        /// Pattern matching with functions (rendezvous)
        /// </summary>
        /// <typeparam name="TOut"></typeparam>
        /// <param name="resultFunc"></param>
        /// <param name="errorFunc"></param>
        /// <returns></returns>
        public async Task<TOut> MatchAsync<TOut>(Func<T, TOut> resultFunc, Func<ErrorList, Task<TOut>> errorFunc) {
            var _value = this._value;
            async Task<TOut> localFunction(Func<T, TOut> resultFunc, Func<ErrorList, Task<TOut>> errorFunc) {
                return _value switch {
                    ErrorList errorList => await errorFunc(errorList),
                    T value => resultFunc(value),
                    _ => throw new InvalidOperationException("Outcome BUG: _value is neither T nor ErrorList.")
                };
            }

            return await localFunction(resultFunc, errorFunc);
        }

        /// <summary>
        /// Async pattern matching (rendezvous)
        /// </summary>
        /// <typeparam name="TOut"></typeparam>
        /// <param name="resultFunc"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public async Task<TOut> MatchAsync<TOut>(Func<T, Task<TOut>> resultFunc, [System.Diagnostics.CodeAnalysis.DisallowNull] TOut error) {
            var _value = this._value;
            async Task<TOut> localFunction(Func<T, Task<TOut>> resultFunc) {
                return _value switch
                {
                    T value => await resultFunc(value),
                    _ => error
                };
            }

            return await localFunction(resultFunc);
        }

        /// <summary>
        /// Async pattern matching (rendezvous)
        /// </summary>
        /// <typeparam name="TOut"></typeparam>
        /// <param name="resultFunc"></param>
        /// <param name="errorFunc"></param>
        /// <returns></returns>
        public async Task<TOut> MatchAsync<TOut>(Func<T, Task<TOut>> resultFunc, Func<ErrorList, TOut> errorFunc) {
            var _value = this._value;
            async Task<TOut> localFunction(Func<T, Task<TOut>> resultFunc, Func<ErrorList, TOut> errorFunc) {
                return _value switch
                {
                    T value => await resultFunc(value),
                    ErrorList errorList => errorFunc(errorList),
                    _ => throw new InvalidOperationException("Outcome BUG: _value is neither T nor ErrorList.")
                };
            }

            return await localFunction(resultFunc, errorFunc);
        }

        /// <summary>
        /// Async pattern matching (rendezvous)
        /// </summary>
        /// <typeparam name="TOut"></typeparam>
        /// <param name="resultFunc"></param>
        /// <param name="errorFunc"></param>
        /// <returns></returns>
        public async Task<TOut> MatchAsync<TOut>(Func<T, Task<TOut>> resultFunc, Func<ErrorList, Task<TOut>> errorFunc) {
            var _value = this._value;
            async Task<TOut> localFunction(Func<T, Task<TOut>> resultFunc, Func<ErrorList, Task<TOut>> errorFunc) {
                return _value switch {
                    T value => await resultFunc(value),
                    ErrorList errorList => await errorFunc(errorList),
                    _ => throw new InvalidOperationException("Outcome BUG: _value is neither T nor ErrorList.")
                };
            }

            return await localFunction(resultFunc, errorFunc);
        }

        /// <summary>
        /// Monadic tap - Monad specific.
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public Outcome<T> Tee(Action action) {
            switch (_value) {
                case T _:
                    action();
                    break;
                default:
                    break;
            }

            return this;
        }

        /// <summary>
        /// Monadic tap - Monad specific
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public Outcome<T> Tee(Action<T> action) {
            switch (_value) {
                case T value:
                    action(value);
                    break;
                default:
                    break;
            }

            return this;
        }

        /// <summary>
        /// Execute an action if the Outcome succeeds. Pipeline-safe
        /// </summary>
        /// <typeparam name="TExtra1"></typeparam>
        /// <param name="action"></param>
        /// <param name="extra1"></param>
        /// <returns></returns>
        public Outcome<T> Tee<TExtra1>(Action<TExtra1, T> action, TExtra1 extra1) {
            switch (_value) {
                case T value:
                    action(extra1, value);
                    break;
                default:
                    break;
            }

            return this;
        }

        /// <summary>
        /// Execute an action if the Outcome succeeds. Pipeline-safe
        /// </summary>
        /// <typeparam name="TExtra1"></typeparam>
        /// <typeparam name="TExtra2"></typeparam>
        /// <param name="action"></param>
        /// <param name="extra1"></param>
        /// <param name="extra2"></param>
        /// <returns></returns>
        public Outcome<T> Tee<TExtra1, TExtra2>(Action<TExtra1, TExtra2, T> action, TExtra1 extra1, TExtra2 extra2) {
            switch (_value) {
                case T value:
                    action(extra1, extra2, value);
                    break;
                default:
                    break;
            }

            return this;
        }

        /// <summary>
        /// Execute an action if the Outcome succeeds. Pipeline-safe
        /// </summary>
        /// <typeparam name="TExtra1"></typeparam>
        /// <typeparam name="TExtra2"></typeparam>
        /// <typeparam name="TExtra3"></typeparam>
        /// <param name="action"></param>
        /// <param name="extra1"></param>
        /// <param name="extra2"></param>
        /// <param name="extra3"></param>
        /// <returns></returns>
        public Outcome<T> Tee<TExtra1, TExtra2, TExtra3>(Action<TExtra1, TExtra2, TExtra3, T> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3) {
            switch (_value) {
                case T value:
                    action(extra1, extra2, extra3, value);
                    break;
                default:
                    break;
            }

            return this;
        }

        /// <summary>
        /// Execute an action if the Outcome succeeds. Pipeline-safe
        /// </summary>
        /// <typeparam name="TExtra1"></typeparam>
        /// <typeparam name="TExtra2"></typeparam>
        /// <typeparam name="TExtra3"></typeparam>
        /// <typeparam name="TExtra4"></typeparam>
        /// <param name="action"></param>
        /// <param name="extra1"></param>
        /// <param name="extra2"></param>
        /// <param name="extra3"></param>
        /// <param name="extra4"></param>
        /// <returns></returns>
        public Outcome<T> Tee<TExtra1, TExtra2, TExtra3, TExtra4>(Action<TExtra1, TExtra2, TExtra3, TExtra4, T> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4) {
            switch (_value) {
                case T value:
                    action(extra1, extra2, extra3, extra4, value);
                    break;
                default:
                    break;
            }

            return this;
        }

        /// <summary>
        /// Tap an action that will be executed if the outcome succeeds.
        /// The action's return type (void) doesn't impact the outcome.
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public Outcome<T> Tee<TExtra1, TExtra2>(Action<TExtra1, TExtra2> action, TExtra1 extra1, TExtra2 extra2) {
            switch (_value) {
                case T _:
                    action(extra1, extra2);
                    break;
                default:
                    break;
            }

            return this;
        }

        /// <summary>
        /// Tap an action that will be executed if the outcome succeeds.
        /// The action's return type (void) doesn't impact the outcome.
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public async Task<Outcome<T>> TeeAsync(Func<Task> action) {
            switch (_value) {
                case T _:
                    await action();
                    break;
                default:
                    break;
            }

            return this;
        }

        /// <summary>
        /// Tap an action that will be executed if the outcome succeeds.
        /// The action's return type (void) doesn't impact the outcome.
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public async Task<Outcome<T>> TeeAsync(Func<T, Task> action) {
            switch (_value) {
                case T value:
                    await action(value);
                    break;
                default:
                    break;
            }

            return this;
        }

        /// <summary>
        /// Tap an action that will be executed if the outcome succeeds.
        /// The action's return type (void) doesn't impact the outcome.
        /// </summary>
        /// <returns></returns>
        public async Task<Outcome<T>> TeeAsync<TExtra1>(Func<TExtra1, T, Task> action, TExtra1 extra1) {
            switch (_value) {
                case T value:
                    await action(extra1, value);
                    break;
                default:
                    break;
            }

            return this;
        }

        /// <summary>
        /// Tap an action that will be executed if the outcome succeeds.
        /// The action's return type (void) doesn't impact the outcome.
        /// </summary>
        /// <returns></returns>
        public async Task<Outcome<T>> TeeAsync<TExtra1, TExtra2>(Func<TExtra1, TExtra2, T, Task> action, TExtra1 extra1, TExtra2 extra2) {
            switch (_value) {
                case T value:
                    await action(extra1, extra2, value);
                    break;
                default:
                    break;
            }

            return this;
        }

        /// <summary>
        /// Tap an action that will be executed if the outcome succeeds.
        /// The action's return type (void) doesn't impact the outcome.
        /// </summary>
        /// <returns></returns>
        public async Task<Outcome<T>> TeeAsync<TExtra1, TExtra2, TExtra3>(Func<TExtra1, TExtra2, TExtra3, T, Task> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3) {
            switch (_value) {
                case T value:
                    await action(extra1, extra2, extra3, value);
                    break;
                default:
                    break;
            }

            return this;
        }

        /// <summary>
        /// Tap an action that will be executed if the outcome succeeds.
        /// The action's return type (void) doesn't impact the outcome.
        /// </summary>
        /// <returns></returns>
        public async Task<Outcome<T>> TeeAsync<TExtra1, TExtra2, TExtra3, TExtra4>(Func<TExtra1, TExtra2, TExtra3, TExtra4, T, Task> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4) {
            switch (_value) {
                case T value:
                    await action(extra1, extra2, extra3, extra4, value);
                    break;
                default:
                    break;
            }

            return this;
        }

        /// <summary>
        /// Outcomes are equal if their values are equal
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public override string ToString()
        {
            return $"Value: {_value} (type: {_value.GetType().Name})";
        }
    }
}
