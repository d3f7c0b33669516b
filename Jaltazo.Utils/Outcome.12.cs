using System;
using System.Text.Json.Serialization;

namespace Jaltazo.Utils {
    public readonly partial struct Outcome<T> : IEquatable<Outcome<T>> {
    }
}
