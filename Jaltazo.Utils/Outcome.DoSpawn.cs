/*
 * Runs an async function on the held T, passing one to three extra arguments ahead of it, or else
 * carries the stored non-T value into the new outcome type.
 */
namespace Jaltazo.Utils;

using System;
using System.Threading.Tasks;
using System.Collections.Immutable;

/// <summary>
/// A wrapper over returning or throwing an exception
/// </summary>
public readonly partial struct Outcome<T>: IEquatable<Outcome<T>> {
	async Task<Outcome<TOut>> DoSpawn<TExtra1, TOut>(Func<TExtra1, T, Task<TOut>> function, TExtra1 extra1) {
		// The function is only called when _value holds a T, so a null _value falls to the
		// pass-through branch.
		return this._value is T
			? await function(extra1, this._value)
			: this._value;
	}
	async Task<Outcome<TOut>> DoSpawn<TExtra1, TExtra2, TOut>(
		Func<TExtra1, TExtra2, T, Task<TOut>> function, TExtra1 extra1, TExtra2 extra2
	) {
		// Extras reach the function in argument order, before the value.
		return this._value is T
			? await function(extra1, extra2, this._value)
			: this._value;
	}
	async Task<Outcome<TOut>> DoSpawn<TExtra1, TExtra2, TExtra3, TOut>(
		Func<TExtra1, TExtra2, TExtra3, T, Task<TOut>> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3
	) {
		// Same check as the smaller overloads.
		return this._value is T
			? await function(extra1, extra2, extra3, this._value)
			: this._value;
	}
}
