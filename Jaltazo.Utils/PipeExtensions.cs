/*
 * Feeds any value into a function to get its result, or into an action for side effects.
 */
using System;

namespace Jaltazo.Utils {
    public static class PipeExtensions {
        public static TOut Pipe<TIn, TOut>(this TIn @this, Func<TIn, TOut> func) => func(@this);
        public static void Tee<TIn>(this TIn @this, Action<TIn> action) => action(@this);
    }
}
