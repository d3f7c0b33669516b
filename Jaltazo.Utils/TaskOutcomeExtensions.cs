/*
 * Lets a chain of Outcome operations continue directly on a Task<Outcome<T>> without an explicit
 * await at each step. Every method first awaits the incoming task, then passes the finished
 * Outcome to its same-named synchronous method (Bind, Map, Match, Tee). When the supplied callback
 * itself returns a Task, the method calls the Outcome's own async method instead and awaits that
 * task as well. Up to four extra arguments are forwarded unchanged and come before the outcome
 * value in the callback's parameter list. If the incoming task faults or is cancelled, the first
 * await rethrows and no callback runs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Jaltazo.Utils {
    public static class TaskOutcomeExtensions {
        /// <summary>
        /// The callback receives the extra first and the unwrapped value last, as in (x, v) =&gt;
        /// ... with extra1 supplied as x. What happens when the awaited Outcome holds errors is
        /// decided entirely by Outcome.Bind.
        /// </summary>
        public static async Task<Outcome<TOut>> BindAsync<T, TExtra1, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, T, Outcome<TOut>> function, TExtra1 extra1) => (await @this).Bind(function, extra1);

        public static async Task<Outcome<TOut>> BindAsync<T, TExtra1, TExtra2, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, TExtra2, T, Outcome<TOut>> function, TExtra1 extra1, TExtra2 extra2) => (await @this).Bind(function, extra1, extra2);

        public static async Task<Outcome<TOut>> BindAsync<T, TExtra1, TExtra2, TExtra3, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, TExtra2, TExtra3, T, Outcome<TOut>> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3) => (await @this).Bind(function, extra1, extra2, extra3);

        public static async Task<Outcome<TOut>> BindAsync<T, TExtra1, TExtra2, TExtra3, TExtra4, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, TExtra2, TExtra3, TExtra4, T, Outcome<TOut>> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4) => (await @this).Bind(function, extra1, extra2, extra3, extra4);

        /// <summary>
        /// Used when the binding step is itself asynchronous, because a lambda returning
        /// Task&lt;Outcome&lt;TOut&gt;&gt; cannot convert to the synchronous Func above. Two awaits
        /// run in sequence: the first for the incoming outcome, the second for the task returned by
        /// Outcome.BindAsync.
        /// </summary>
        public static async Task<Outcome<TOut>> BindAsync<T, TExtra1, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, T, Task<Outcome<TOut>>> function, TExtra1 extra1) => await (await @this).BindAsync(function, extra1);

        public static async Task<Outcome<TOut>> BindAsync<T, TExtra1, TExtra2, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, TExtra2, T, Task<Outcome<TOut>>> function, TExtra1 extra1, TExtra2 extra2) => await (await @this).BindAsync(function, extra1, extra2);

        public static async Task<Outcome<TOut>> BindAsync<T, TExtra1, TExtra2, TExtra3, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, TExtra2, TExtra3, T, Task<Outcome<TOut>>> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3) => await (await @this).BindAsync(function, extra1, extra2, extra3);

        public static async Task<Outcome<TOut>> BindAsync<T, TExtra1, TExtra2, TExtra3, TExtra4, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, TExtra2, TExtra3, TExtra4, T, Task<Outcome<TOut>>> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4) => await (await @this).BindAsync(function, extra1, extra2, extra3, extra4);


        /// <summary>
        /// Unlike BindAsync, the Map family also offers overloads with no extra argument. Its
        /// callback returns a plain TOut, and Outcome.Map produces the Outcome&lt;TOut&gt;.
        /// </summary>
        public static async Task<Outcome<TOut>> MapAsync<T, TOut>(this Task<Outcome<T>> @this, Func<T, TOut> function) => (await @this).Map(function);
        public static async Task<Outcome<TOut>> MapAsync<T, TExtra1, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, T, TOut> function, TExtra1 extra1) => (await @this).Map(function, extra1);

        public static async Task<Outcome<TOut>> MapAsync<T, TExtra1, TExtra2, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, TExtra2, T, TOut> function, TExtra1 extra1, TExtra2 extra2) => (await @this).Map(function, extra1, extra2);

        public static async Task<Outcome<TOut>> MapAsync<T, TExtra1, TExtra2, TExtra3, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, TExtra2, TExtra3, T, TOut> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3) => (await @this).Map(function, extra1, extra2, extra3);

        public static async Task<Outcome<TOut>> MapAsync<T, TExtra1, TExtra2, TExtra3, TExtra4, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, TExtra2, TExtra3, TExtra4, T, TOut> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4) => (await @this).Map(function, extra1, extra2, extra3, extra4);

        /// <summary>
        /// The callback returns Task&lt;TOut&gt;. The outer await unwraps the incoming outcome and
        /// the inner await unwraps Outcome.MapAsync's task, so the caller gets a single
        /// Task&lt;Outcome&lt;TOut&gt;&gt; rather than a nested task.
        /// </summary>
        public static async Task<Outcome<TOut>> MapAsync<T, TOut>(this Task<Outcome<T>> @this, Func<T, Task<TOut>> function) => await (await @this).MapAsync(function);
        public static async Task<Outcome<TOut>> MapAsync<T, TExtra1, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, T, Task<TOut>> function, TExtra1 extra1) => await (await @this).MapAsync(function, extra1);

        public static async Task<Outcome<TOut>> MapAsync<T, TExtra1, TExtra2, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, TExtra2, T, Task<TOut>> function, TExtra1 extra1, TExtra2 extra2) => await (await @this).MapAsync(function, extra1, extra2);

        public static async Task<Outcome<TOut>> MapAsync<T, TExtra1, TExtra2, TExtra3, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, TExtra2, TExtra3, T, Task<TOut>> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3) => await (await @this).MapAsync(function, extra1, extra2, extra3);

        public static async Task<Outcome<TOut>> MapAsync<T, TExtra1, TExtra2, TExtra3, TExtra4, TOut>(this Task<Outcome<T>> @this, Func<TExtra1, TExtra2, TExtra3, TExtra4, T, Task<TOut>> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4) => await (await @this).MapAsync(function, extra1, extra2, extra3, extra4);



        /// <summary>
        /// Match leaves the Outcome type and produces a plain TOut. Here both sides are constants
        /// and Outcome.Match picks one, so MatchAsync(200, 500) yields one of those two numbers.
        /// [DisallowNull] only makes nullable analysis warn when a null is passed.
        /// </summary>
        public static async Task<TOut> MatchAsync<T, TOut>(this Task<Outcome<T>> @this, [DisallowNull] TOut result, [DisallowNull] TOut error) => (await @this).Match(result, error);
        /// <summary>
        /// A constant and a function can be mixed either way round. The function receives the
        /// ErrorList when it stands for the error side, or the value T when it stands for the
        /// result side.
        /// </summary>
        public static async Task<TOut> MatchAsync<T, TOut>(this Task<Outcome<T>> @this, [DisallowNull] TOut result, Func<ErrorList, TOut> errorFunc) => (await @this).Match(result, errorFunc);
        public static async Task<TOut> MatchAsync<T, TOut>(this Task<Outcome<T>> @this, Func<T, TOut> resultFunc, [DisallowNull] TOut error) => (await @this).Match(resultFunc, error);

        /// <summary>
        /// In these overloads one side is asynchronous, so the awaited Outcome's MatchAsync returns
        /// Task&lt;TOut&gt;, which is awaited here before the plain TOut is returned.
        /// </summary>
        public static async Task<TOut> MatchAsync<T, TOut>(this Task<Outcome<T>> @this, [DisallowNull] TOut result, Func<ErrorList, Task<TOut>> errorFunc) => await (await @this).MatchAsync(result, errorFunc);
        public static async Task<TOut> MatchAsync<T, TOut>(this Task<Outcome<T>> @this, Func<T, Task<TOut>> resultFunc, [DisallowNull] TOut error) => await (await @this).MatchAsync(resultFunc, error);
        public static async Task<TOut> MatchAsync<T, TOut>(this Task<Outcome<T>> @this, Func<T, TOut> resultFunc, Func<ErrorList, Task<TOut>> errorFunc) => await (await @this).MatchAsync(resultFunc, errorFunc);


        /// <summary>
        /// Returns an Outcome&lt;T&gt; of the same type, so the chain can continue after the side
        /// effect. The parameterless Action suits effects that need no value.
        /// </summary>
        public static async Task<Outcome<T>> TeeAsync<T>(this Task<Outcome<T>> @this, Action action) => (await @this).Tee(action);
        public static async Task<Outcome<T>> TeeAsync<T>(this Task<Outcome<T>> @this, Action<T> action) => (await @this).Tee(action);
        public static async Task<Outcome<T>> TeeAsync<T, TExtra1>(this Task<Outcome<T>> @this, Action<TExtra1, T> action, TExtra1 extra1) => (await @this).Tee(action, extra1);

        public static async Task<Outcome<T>> TeeAsync<T, TExtra1, TExtra2>(this Task<Outcome<T>> @this, Action<TExtra1, TExtra2, T> action, TExtra1 extra1, TExtra2 extra2) => (await @this).Tee(action, extra1, extra2);

        public static async Task<Outcome<T>> TeeAsync<T, TExtra1, TExtra2, TExtra3>(this Task<Outcome<T>> @this, Action<TExtra1, TExtra2, TExtra3, T> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3) => (await @this).Tee(action, extra1, extra2, extra3);

        public static async Task<Outcome<T>> TeeAsync<T, TExtra1, TExtra2, TExtra3, TExtra4>(this Task<Outcome<T>> @this, Action<TExtra1, TExtra2, TExtra3, TExtra4, T> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4) => (await @this).Tee(action, extra1, extra2, extra3, extra4);

        /// <summary>
        /// For an asynchronous side effect, this method's task completes only after the task
        /// returned by Outcome.TeeAsync does, so the next step in a chain starts after that.
        /// </summary>
        public static async Task<Outcome<T>> TeeAsync<T>(this Task<Outcome<T>> @this, Func<Task> action) => await (await @this).TeeAsync(action);
        public static async Task<Outcome<T>> TeeAsync<T>(this Task<Outcome<T>> @this, Func<T, Task> action) => await (await @this).TeeAsync(action);
        public static async Task<Outcome<T>> TeeAsync<T, TExtra1>(this Task<Outcome<T>> @this, Func<TExtra1, T, Task> action, TExtra1 extra1) => await (await @this).TeeAsync(action, extra1);

        public static async Task<Outcome<T>> TeeAsync<T, TExtra1, TExtra2>(this Task<Outcome<T>> @this, Func<TExtra1, TExtra2, T, Task> action, TExtra1 extra1, TExtra2 extra2) => await (await @this).TeeAsync(action, extra1, extra2);

        public static async Task<Outcome<T>> TeeAsync<T, TExtra1, TExtra2, TExtra3>(this Task<Outcome<T>> @this, Func<TExtra1, TExtra2, TExtra3, T, Task> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3) => await (await @this).TeeAsync(action, extra1, extra2, extra3);

        /// <summary>
        /// This is the largest arity offered: four extras plus the value. A side effect that needs
        /// more inputs must capture them in the lambda.
        /// </summary>
        public static async Task<Outcome<T>> TeeAsync<T, TExtra1, TExtra2, TExtra3, TExtra4>(this Task<Outcome<T>> @this, Func<TExtra1, TExtra2, TExtra3, TExtra4, T, Task> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4) => await (await @this).TeeAsync(action, extra1, extra2, extra3, extra4);
    }
}
