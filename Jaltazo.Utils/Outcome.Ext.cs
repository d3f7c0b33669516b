/*
 * Lets an asynchronous call that yields an Outcome<T> be chained without awaiting it first. Every
 * extension method awaits the incoming task, then hands the settled outcome to the matching member
 * of Outcome<T>: Match, MatchAsync, Bind, BindAsync, Tee or TeeAsync. Each public method starts a
 * nested async local function and returns its task, so any exception surfaces as a faulted task
 * rather than at the call site. This includes one from awaiting a null task or from a callback.
 * Match-style methods turn the outcome into a TOut, Bind-style methods produce a new outcome, and
 * Tap-style methods run a side effect and pass the same outcome along.
 */
using System;
using System.Threading.Tasks;

namespace Jaltazo.Utils {
    /// <summary>
    /// Functional library for .net
    /// </summary>
    #pragma warning disable IDE0019,IDE0060

    public static partial class Outcome {
        #region MatchAsync

        /// <summary>
        /// Pattern matching (rendezvous)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TOut"></typeparam>
        /// <param name="task"></param>
        /// <param name="function"></param>
        /// <returns></returns>
        public static Task<TOut> MatchAsync<T, TOut>(this Task<Outcome<T>> task, Func<T, TOut> function) {
            // The async work sits in a local function so the outer method can stay non-async; the
            // local parameters shadow the outer ones and receive the same arguments.
            async Task<TOut> localFunctionAsync(Task<Outcome<T>> task, Func<T, TOut> function) {
                // This await is the only place the incoming task is observed; a faulted or
                // cancelled task ends the returned task the same way.
                var outcome = await task;
                // On success the function's result comes back; on failure the errors are dropped
                // and default(TOut) is returned. For example, an Outcome<int> holding 5 with x =>
                // x * 2 gives 10, and a failed one gives 0.
                return outcome.Match(function, default(TOut));
            }

            // Calling the local function runs it synchronously up to its first await and returns
            // its task as is.
            return localFunctionAsync(task, function);
        }

        /// <summary>
        /// Pattern matching (rendezvous)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TOut"></typeparam>
        /// <param name="task"></param>
        /// <param name="function"></param>
        /// <returns></returns>
        public static Task<TOut> MatchAsync<T, TOut>(this Task<Outcome<T>> task, Func<T, Task<TOut>> function) {
            async Task<TOut> localFunctionAsync(Task<Outcome<T>> task, Func<T, Task<TOut>> function) {
                var outcome = await task;
                // The function is invoked and awaited only when the outcome holds a T; a failure
                // yields default(TOut) without calling it.
                return await outcome.MatchAsync(function, default(TOut));
            }

            return localFunctionAsync(task, function);
        }

        /// <summary>
        /// Pattern matching (rendezvous) with functions
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TOut"></typeparam>
        /// <param name="task"></param>
        /// <param name="resultFunc"></param>
        /// <param name="errorFunc"></param>
        /// <returns></returns>
        public static Task<TOut> MatchAsync<T, TOut>(this Task<Outcome<T>> task, Func<T, TOut> resultFunc, Func<ErrorList, TOut> errorFunc) {
            async Task<TOut> localFunctionAsync(Task<Outcome<T>> task, Func<T, TOut> resultFunc, Func<ErrorList, TOut> errorFunc) {
                var outcome = await task;
                // Both handlers are passed to the outcome's two-function Match, which picks one of
                // them; its result completes the returned task.
                return outcome.Match(resultFunc, errorFunc);
            }

            return localFunctionAsync(task, resultFunc, errorFunc);
        }

        /// <summary>
        /// Pattern matching (rendezvous) with functions
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TOut"></typeparam>
        /// <param name="task"></param>
        /// <param name="resultFunc"></param>
        /// <param name="errorFunc"></param>
        /// <returns></returns>
        public static Task<TOut> MatchAsync<T, TOut>(this Task<Outcome<T>> task, Func<T, Task<TOut>> resultFunc, Func<ErrorList, TOut> errorFunc) {
            async Task<TOut> localFunctionAsync(Task<Outcome<T>> task, Func<T, Task<TOut>> resultFunc, Func<ErrorList, TOut> errorFunc) {
                var outcome = await task;
                // Only the success handler is awaited, while the error handler runs synchronously
                // on the ErrorList. An outcome holding neither a T nor an ErrorList throws
                // InvalidOperationException, which faults the returned task.
                return await outcome.MatchAsync(resultFunc, errorFunc);
            }

            return localFunctionAsync(task, resultFunc, errorFunc);
        }

        /// <summary>
        /// Pattern matching (rendezvous) with async functions
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TOut"></typeparam>
        /// <param name="task"></param>
        /// <param name="resultFunc"></param>
        /// <param name="errorFunc"></param>
        /// <returns></returns>
        public static Task<TOut> MatchAsync<T, TOut>(this Task<Outcome<T>> task, Func<T, Task<TOut>> resultFunc, Func<ErrorList, Task<TOut>> errorFunc) {
            async Task<TOut> localFunctionAsync(Task<Outcome<T>> task, Func<T, Task<TOut>> resultFunc, Func<ErrorList, Task<TOut>> errorFunc) {
                var outcome = await task;
                // Whichever handler applies is awaited, so the returned task completes only after
                // that handler's own task does.
                return await outcome.MatchAsync(resultFunc, errorFunc);
            }

            return localFunctionAsync(task, resultFunc, errorFunc);
        }

        #endregion

        #region Bind

        #pragma warning disable CS1573
        /// <summary>
        /// Monadic bind operation.
        /// Supports only async bound task. Otherwise, consider wrapping the bound task in a Task wrapper (ie. Task.FromResult(action())).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TOut"></typeparam>
        /// <param name="task"></param>
        /// <param name="function"></param>
        /// <returns></returns>
        public static Task<Outcome<TOut>> BindAsync<T, TOut>(this Task<Outcome<T>> task, Func<T, Outcome<TOut>> function) {
            async Task<Outcome<TOut>> localFunctionAsync(Task<Outcome<T>> task, Func<T, Outcome<TOut>> function) {
                var result = await task;
                // The function itself is synchronous; only the incoming task is awaited before the
                // outcome's Bind builds the next Outcome<TOut>.
                return result.Bind(function);
            }

            return localFunctionAsync(task, function);
        }

        /// <summary>
        /// Monadic bind operation, Async version
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TOut"></typeparam>
        /// <param name="task"></param>
        /// <param name="function"></param>
        /// <returns></returns>
        public static Task<Outcome<TOut>> BindAsync<T, TOut>(this Task<Outcome<T>> task, Func<T, Task<Outcome<TOut>>> function) {
            async Task<Outcome<TOut>> localFunctionAsync(Task<Outcome<T>> task,Func<T, Task<Outcome<TOut>>> function) {
                var result = await task;
                // Both the incoming task and the task from the outcome's BindAsync are awaited, so
                // the two steps run strictly one after the other.
                return await result.BindAsync(function);
            }

            return localFunctionAsync(task, function);
        }


        #endregion

        #region Tap

        /// <summary>
        /// Monadic tap operation.
        /// Supports only async bound task. Otherwise, consider wrapping the bound task in a Task wrapper (ie. Task.FromResult(action())).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="task"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static Task<Outcome<T>> TapAsync<T>(this Task<Outcome<T>> task, Action action) {
            async Task<Outcome<T>> localFunctionAsync(Task<Outcome<T>> task, Action action) {
                var result = await task;
                // Tee runs the action only when the outcome holds a T and returns that outcome, so
                // a failure passes through untouched. An exception thrown by the action faults the
                // returned task.
                return result.Tee(action);
            }

            return localFunctionAsync(task, action);
        }

        /// <summary>
        /// Monadic tap operation, Async version
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="task"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static Task<Outcome<T>> TapAsync<T>(this Task<Outcome<T>> task, Func<Task> action) {
            async Task<Outcome<T>> localFunctionAsync(Task<Outcome<T>> task, Func<Task> action) {
                var result = await task;
                // The action's task is awaited before the outcome is handed on, so the next step
                // in the chain sees the side effect finished.
                return await result.TeeAsync(action);
            }

            return localFunctionAsync(task, action);
        }

        /// <summary>
        /// Monadic tap operation.
        /// Supports only async bound task. Otherwise, consider wrapping the bound task in a Task wrapper (ie. Task.FromResult(action())).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="task"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static Task<Outcome<T>> TapAsync<T>(this Task<Outcome<T>> task, Action<T> action) {
            async Task<Outcome<T>> localFunctionAsync(Task<Outcome<T>> task, Action<T> action) {
                var result = await task;
                // The success value is passed to the action, whose lack of a return value means it
                // cannot change which outcome is handed on.
                return result.Tee(action);
            }

            return localFunctionAsync(task, action);
        }

        /// <summary>
        /// Monadic tap operation, Async version
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="task"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public static Task<Outcome<T>> TapAsync<T>(this Task<Outcome<T>> task, Func<T, Task> action) {
            async Task<Outcome<T>> localFunctionAsync(Task<Outcome<T>> task, Func<T, Task> action) {
                var result = await task;
                // On success the action receives the value and is awaited; on failure it is
                // skipped and the outcome comes back at once.
                return await result.TeeAsync(action);
            }

            return localFunctionAsync(task, action);
        }

        /// <summary>
        /// Extra arguments reach the action ahead of the success value, so a caller can pass state
        /// without a capturing lambda. For example, (log, x) =&gt; log.Add(x) with extra1 = log
        /// calls action(log, value) on success only.
        /// </summary>
        public static Task<Outcome<T>> TapAsync<T, TExtra1>(this Task<Outcome<T>> task, Action<TExtra1, T> action, TExtra1 extra1) {
            async Task<Outcome<T>> localFunctionAsync(Task<Outcome<T>> task, Action<TExtra1, T> action, TExtra1 extra1) {
                var result = await task;
                return result.Tee(action, extra1);
            }

            return localFunctionAsync(task, action, extra1);
        }

        /// <summary>
        /// Same as the one-extra overload; the action is called as action(extra1, extra2, value)
        /// and only on success.
        /// </summary>
        public static Task<Outcome<T>> TapAsync<T, TExtra1, TExtra2>(this Task<Outcome<T>> task, Action<TExtra1, TExtra2, T> action, TExtra1 extra1, TExtra2 extra2) {
            async Task<Outcome<T>> localFunctionAsync(Task<Outcome<T>> task, Action<TExtra1, TExtra2, T> action, TExtra1 extra1, TExtra2 extra2) {
                var result = await task;
                return result.Tee(action, extra1, extra2);
            }

            return localFunctionAsync(task, action, extra1, extra2);
        }

        /// <summary>
        /// The action is called as action(extra1, extra2, extra3, value) and only when the outcome
        /// holds a T.
        /// </summary>
        public static Task<Outcome<T>> TapAsync<T, TExtra1, TExtra2, TExtra3>(this Task<Outcome<T>> task, Action<TExtra1, TExtra2, TExtra3, T> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3) {
            async Task<Outcome<T>> localFunctionAsync(Task<Outcome<T>> task, Action<TExtra1, TExtra2, TExtra3, T> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3) {
                var result = await task;
                return result.Tee(action, extra1, extra2, extra3);
            }

            return localFunctionAsync(task, action, extra1, extra2, extra3);
        }

        /// <summary>
        /// The action is called as action(extra1, extra2, extra3, extra4, value) and only when the
        /// outcome holds a T.
        /// </summary>
        public static Task<Outcome<T>> TapAsync<T, TExtra1, TExtra2, TExtra3, TExtra4>(this Task<Outcome<T>> task, Action<TExtra1, TExtra2, TExtra3, TExtra4, T> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4) {
            async Task<Outcome<T>> localFunctionAsync(Task<Outcome<T>> task, Action<TExtra1, TExtra2, TExtra3, TExtra4, T> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4) {
                var result = await task;
                return result.Tee(action, extra1, extra2, extra3, extra4);
            }

            return localFunctionAsync(task, action, extra1, extra2, extra3, extra4);
        }

        /// <summary>
        /// This action takes only the two extras and never sees the success value. It differs from
        /// the three-argument Action overload by delegate type alone, so a lambda's parameter count
        /// decides which one is chosen.
        /// </summary>
        public static Task<Outcome<T>> TapAsync<T, TExtra1, TExtra2>(this Task<Outcome<T>> task, Action<TExtra1, TExtra2> action, TExtra1 extra1, TExtra2 extra2) {
            async Task<Outcome<T>> localFunctionAsync(Task<Outcome<T>> task, Action<TExtra1, TExtra2> action, TExtra1 extra1, TExtra2 extra2) {
                var result = await task;
                return result.Tee(action, extra1, extra2);
            }

            return localFunctionAsync(task, action, extra1, extra2);
        }

        public static Task<Outcome<T>> TapAsync<T, TExtra1>(this Task<Outcome<T>> task, Func<TExtra1, T, Task> action, TExtra1 extra1) {
            async Task<Outcome<T>> localFunctionAsync(Task<Outcome<T>> task, Func<TExtra1, T, Task> action, TExtra1 extra1) {
                var result = await task;
                // The action's task is awaited only on success, with extra1 first and the success
                // value last.
                return await result.TeeAsync(action, extra1);
            }

            return localFunctionAsync(task, action, extra1);
        }

        public static Task<Outcome<T>> TapAsync<T, TExtra1, TExtra2>(this Task<Outcome<T>> task, Func<TExtra1, TExtra2, T, Task> action, TExtra1 extra1, TExtra2 extra2) {
            async Task<Outcome<T>> localFunctionAsync(Task<Outcome<T>> task, Func<TExtra1, TExtra2, T, Task> action, TExtra1 extra1, TExtra2 extra2) {
                var result = await task;
                // The lambda's parameters shadow the captured names and are forwarded unchanged,
                // so this is the same call as passing action directly; _ is an ordinary parameter
                // carrying the success value.
                return await result.TeeAsync((extra1, extra2, _) => action(extra1, extra2, _), extra1, extra2);
            }

            return localFunctionAsync(task, action, extra1, extra2);
        }

        public static Task<Outcome<T>> TapAsync<T, TExtra1, TExtra2, TExtra3>(this Task<Outcome<T>> task, Func<TExtra1, TExtra2, TExtra3, T, Task> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3) {
            async Task<Outcome<T>> localFunctionAsync(Task<Outcome<T>> task, Func<TExtra1, TExtra2, TExtra3, T, Task> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3) {
                var result = await task;
                // Forwards the three extras and the value unchanged; the action runs and is
                // awaited only when the outcome holds a T.
                return await result.TeeAsync((extra1, extra2, extra3, _) => action(extra1, extra2, extra3, _), extra1, extra2, extra3);
            }

            return localFunctionAsync(task, action, extra1, extra2, extra3);
        }

        public static Task<Outcome<T>> TapAsync<T, TExtra1, TExtra2, TExtra3, TExtra4>(this Task<Outcome<T>> task, Func<TExtra1, TExtra2, TExtra3, TExtra4, T, Task> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4) {
            async Task<Outcome<T>> localFunctionAsync(Task<Outcome<T>> task, Func<TExtra1, TExtra2, TExtra3, TExtra4, T, Task> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4) {
                var result = await task;
                // Forwards the four extras and the value unchanged; a failed outcome skips the
                // action and is returned as it came in.
                return await result.TeeAsync((extra1, extra2, extra3, extra4, _) => action(extra1, extra2, extra3, extra4, _), extra1, extra2, extra3, extra4);
            }

            return localFunctionAsync(task, action, extra1, extra2, extra3, extra4);
        }

        #endregion
    }
}
