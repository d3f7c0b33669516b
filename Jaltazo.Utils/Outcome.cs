/*
 * Builds Outcome<T> results through its constructors, which take a value, an Error or an
 * ErrorList. AsOutcome and AsOutcomeAsync wrap an existing value, error or task result. From and
 * FromAsync choose the value side or the error side from a bool. Try runs code, turns any
 * exception into a result through a handler, and can run a cleanup action afterwards. Several Try
 * overloads return a bare T or ErrorList where Outcome<T> is declared, relying on implicit
 * conversions to Outcome<T>.
 */
#nullable disable


using System;
using System.Threading.Tasks;

namespace Jaltazo.Utils
{
    public static partial class Outcome
    {
        /// <summary>
        /// T is inferred from the receiver, so 5.AsOutcome() gives an Outcome&lt;int&gt;.
        /// </summary>
        public static Outcome<T> AsOutcome<T>(this T @this) => new Outcome<T>(@this);
        /// <summary>
        /// T cannot be inferred from an Error or ErrorList receiver, so callers name it, as in
        /// error.AsOutcome&lt;int&gt;(). Without a type argument the call binds to the first
        /// overload and gives an Outcome&lt;Error&gt;.
        /// </summary>
        public static Outcome<T> AsOutcome<T>(this Error @this) => new Outcome<T>(@this);
        public static Outcome<T> AsOutcome<T>(this ErrorList @this) => new Outcome<T>(@this);

        /// <summary>
        /// The task is awaited as it is, so a faulted or cancelled task rethrows here instead of
        /// becoming an error.
        /// </summary>
        public static async Task<Outcome<T>> AsOutcomeAsync<T> (this Task<T> @this)
            => new Outcome<T>(await @this);
        
        public static async Task<Outcome<T>> AsOutcomeAsync<T> (this Task<Error> @this)
            => new Outcome<T>(await @this);
        
        public static async Task<Outcome<T>> AsOutcomeAsync<T> (this Task<ErrorList> @this)
            => new Outcome<T>(await @this);
        
        
        // FROM
        
        public static Outcome<T> From<T>(bool predicate, Func<T> trueVal, Func<ErrorList> falseVal)
        {
            // Only the delegate for the chosen branch is invoked. A false predicate never calls
            // trueVal, and a true one never builds the errors; an exception from the invoked
            // delegate propagates.
            if (!predicate) return new Outcome<T>(falseVal());
            return new Outcome<T>(trueVal());
        }
        public static Outcome<T> From<T>(bool predicate, Func<T> trueVal, Func<Error> falseVal)
        {
            if (!predicate) return new Outcome<T>(falseVal());
            return new Outcome<T>(trueVal());
        }
        /// <summary>
        /// The caller has already built the errors before the call, while the value is still
        /// produced lazily.
        /// </summary>
        public static Outcome<T> From<T>(bool predicate, Func<T> trueVal, ErrorList falseVal)
        {
            if (!predicate) return new Outcome<T>(falseVal);
            return new Outcome<T>(trueVal());
        }
        public static Outcome<T> From<T>(bool predicate, Func<T> trueVal, Error falseVal)
        {
            if (!predicate) return new Outcome<T>(falseVal);
            return new Outcome<T>(trueVal());
        }
        
        /// <summary>
        /// trueVal is evaluated at the call site whatever the predicate is, so the Func&lt;T&gt;
        /// overloads fit when producing the value is costly or may throw. DisallowNull only guides
        /// callers' nullable analysis, and nothing checks it at runtime.
        /// </summary>
        public static Outcome<T> From<T>(bool predicate, [System.Diagnostics.CodeAnalysis.DisallowNull] T trueVal, Func<ErrorList> falseVal)
        {
            if (!predicate) return new Outcome<T>(falseVal());
            return new Outcome<T>(trueVal);
        }
        public static Outcome<T> From<T>(bool predicate, [System.Diagnostics.CodeAnalysis.DisallowNull] T trueVal, Func<Error> falseVal)
        {
            if (!predicate) return new Outcome<T>(falseVal());
            return new Outcome<T>(trueVal);
        }
        public static Outcome<T> From<T>(bool predicate, [System.Diagnostics.CodeAnalysis.DisallowNull] T trueVal, ErrorList falseVal)
        {
            if (!predicate) return new Outcome<T>(falseVal);
            return new Outcome<T>(trueVal);
        }
        public static Outcome<T> From<T>(bool predicate, [System.Diagnostics.CodeAnalysis.DisallowNull] T trueVal, Error falseVal)
        {
            if (!predicate) return new Outcome<T>(falseVal);
            return new Outcome<T>(trueVal);
        }
        
        /// <summary>
        /// falseVal's task is started and awaited only when predicate is false. On true the method
        /// completes without awaiting but still returns a Task.
        /// </summary>
        public static async Task<Outcome<T>> FromAsync<T>(bool predicate, [System.Diagnostics.CodeAnalysis.DisallowNull] T trueVal, Func<Task<ErrorList>> falseVal)
        {
            if (!predicate) return new Outcome<T>(await falseVal());
            return new Outcome<T>(trueVal);
        }
        public static async Task<Outcome<T>> FromAsync<T>(bool predicate, [System.Diagnostics.CodeAnalysis.DisallowNull] T trueVal, Func<Task<Error>> falseVal)
        {
            if (!predicate) return new Outcome<T>(await falseVal());
            return new Outcome<T>(trueVal);
        }
        public static async Task<Outcome<T>> FromAsync<T>(bool predicate, Func<T> trueVal, Func<Task<ErrorList>> falseVal)
        {
            if (!predicate) return new Outcome<T>(await falseVal());
            return new Outcome<T>(trueVal());
        }
        public static async Task<Outcome<T>> FromAsync<T>(bool predicate, Func<T> trueVal, Func<Task<Error>> falseVal)
        {
            if (!predicate) return new Outcome<T>(await falseVal());
            return new Outcome<T>(trueVal());
        }
        /// <summary>
        /// Here the value side is asynchronous: trueVal's task is started and awaited only when
        /// predicate is true, and otherwise falseVal runs synchronously.
        /// </summary>
        public static async Task<Outcome<T>> FromAsync<T>(bool predicate, Func<Task<T>> trueVal, Func<ErrorList> falseVal)
        {
            if (predicate) return new Outcome<T>(await trueVal());
            return new Outcome<T>(falseVal());
        }
        public static async Task<Outcome<T>> FromAsync<T>(bool predicate, Func<Task<T>> trueVal, Func<Error> falseVal)
        {
            if (predicate) return new Outcome<T>(await trueVal());
            return new Outcome<T>(falseVal());
        }
        public static async Task<Outcome<T>> FromAsync<T>(bool predicate, Func<Task<T>> trueVal, ErrorList falseVal)
        {
            if (predicate) return new Outcome<T>(await trueVal());
            return new Outcome<T>(falseVal);
        }
        public static async Task<Outcome<T>> FromAsync<T>(bool predicate, Func<Task<T>> trueVal, Error falseVal)
        {
            if (predicate) return new Outcome<T>(await trueVal());
            return new Outcome<T>(falseVal);
        }

        // TRY
        
        public static Outcome<T> Try<T>(Func<Outcome<T>> tryFunc, Func<Exception, Outcome<T>> catchFunc)
        {
            // An exception of any type thrown by tryFunc goes to catchFunc, and catchFunc's result
            // is returned. An exception thrown by catchFunc itself propagates to the caller.
            try
            {
                return tryFunc();
            }
            catch (Exception e)
            {
                return catchFunc(e);
            }
        }
        
        public static Outcome<T> Try<T>(Func<Outcome<T>> tryFunc, Func<Exception, ErrorList> catchFunc)
        {
            try
            {
                // catchFunc's ErrorList becomes the Outcome<T> through an implicit conversion.
                return tryFunc();
            }
            catch (Exception e)
            {
                return catchFunc(e);
            }
        }
        
        public static Outcome<T> Try<T>(Func<T> tryFunc, Func<Exception, Outcome<T>> catchFunc)
        {
            try
            {
                // The bare T from tryFunc becomes an Outcome<T> by implicit conversion. If T is a
                // task type, only exceptions thrown before the task is returned are caught, and a
                // fault stored in the task passes through.
                return tryFunc();
            }
            catch (Exception e)
            {
                return catchFunc(e);
            }
        }
        
        public static Outcome<T> Try<T>(Func<T> tryFunc, Func<Exception, ErrorList> catchFunc)
        {
            try
            {
                return tryFunc();
            }
            catch (Exception e)
            {
                return catchFunc(e);
            }
        }
        
        
        public static Outcome<T> Try<T>(Func<Outcome<T>> tryFunc, Func<Exception, Outcome<T>> catchFunc, Action finallyFunc)
        {
            // finallyFunc runs after tryFunc or catchFunc has produced its result and before the
            // method returns, including when catchFunc throws. An exception from finallyFunc
            // replaces the pending result or exception.
            try
            {
                return tryFunc();
            }
            catch (Exception e)
            {
                return catchFunc(e);
            }
            finally
            {
                finallyFunc();
            }
        }
        
        public static Outcome<T> Try<T>(Func<Outcome<T>> tryFunc, Func<Exception, ErrorList> catchFunc, Action finallyFunc)
        {
            try
            {
                return tryFunc();
            }
            catch (Exception e)
            {
                return catchFunc(e);
            }
            finally
            {
                finallyFunc();
            }
        }
        
        public static Outcome<T> Try<T>(Func<T> tryFunc, Func<Exception, Outcome<T>> catchFunc, Action finallyFunc)
        {
            try
            {
                return tryFunc();
            }
            catch (Exception e)
            {
                return catchFunc(e);
            }
            finally
            {
                finallyFunc();
            }
        }
        
        public static Outcome<T> Try<T>(Func<T> tryFunc, Func<Exception, ErrorList> catchFunc, Action finallyFunc)
        {
            try
            {
                return tryFunc();
            }
            catch (Exception e)
            {
                return catchFunc(e);
            }
            finally
            {
                // Runs on every path out of the try, so the cleanup happens whether a value, an
                // error list or an exception leaves the method.
                finallyFunc();
            }
        }
    }
}
