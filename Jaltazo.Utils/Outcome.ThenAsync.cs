/*
 * Awaits a caller-supplied asynchronous action on the held value, passing one to four extra
 * arguments ahead of it, then returns the same outcome so calls can chain.
 */
using System;
using System.Threading.Tasks;

namespace Jaltazo.Utils
{
	public readonly partial struct Outcome<T> : IEquatable<Outcome<T>>
	{
		public async Task<Outcome<T>> then_async<TExtra1>(Func<TExtra1, T, Task> action, TExtra1 extra1)
		{
			// The action runs only when _value passes the is T test, which is false for null;
			// otherwise nothing is awaited.
			if (_value is T)
			{
				await action(extra1, _value);
			}

			// Returned unchanged whether or not the action ran; an exception from the action
			// faults the returned task instead.
			return this;
		}

		public async Task<Outcome<T>> then_async<TExtra1, TExtra2>(Func<TExtra1, TExtra2, T, Task> action, TExtra1 extra1, TExtra2 extra2)
		{
			if (_value is T)
			{
				await action(extra1, extra2, _value);
			}

			return this;
		}

		public async Task<Outcome<T>> then_async<TExtra1, TExtra2, TExtra3>(Func<TExtra1, TExtra2, TExtra3, T, Task> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3)
		{
			if (_value is T)
			{
				await action(extra1, extra2, extra3, _value);
			}

			return this;
		}

		public async Task<Outcome<T>> then_async<TExtra1, TExtra2, TExtra3, TExtra4>(Func<TExtra1, TExtra2, TExtra3, TExtra4, T, Task> action, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4)
		{
			if (_value is T)
			{
				await action(extra1, extra2, extra3, extra4, _value);
			}

			return this;
		}
	}
}
