using System;

/*
    The Unit type, a type with one value that is only useful as a placeholder in generic types or functions to simulate procedures as a special kind of functions:
        When a type parameter must be provided but the types data contents are irrelevant
        When a function must abide to some signature but the functions returning value is irrelevant, e.g. Actions.
        When you want a type that is a normal type instead of an inconvenient and restricted void type
    The Unit type is unit in the sense that there is only one value of it and no information is conveyed by that value. This means that Unit is able to be used to represent a layer in the otherwise "information-less void type".
    Unit inhabitants, like any normal struct inhabitants, are stored by value. So Unit should be used sparingly when flexibility is no necessary.
*/

namespace Jaltazo.Utils {
    public struct Unit : IEquatable<Unit>, IComparable<Unit> {
        public static Unit Default => default;
        public static Outcome<Unit> Outcome => new Outcome<Unit>(Default);

        public static bool operator ==(Unit lhs, Unit rhs) => true;
        public static bool operator !=(Unit lhs, Unit rhs) => false;
        public static bool operator >(Unit lhs, Unit rhs) => false;
        public static bool operator >=(Unit lhs, Unit rhs) => true;
        public static bool operator <(Unit lhs, Unit rhs) => false;
        public static bool operator <=(Unit lhs, Unit rhs) => true;

        public int CompareTo(Unit other) => 0;
        public bool Equals(Unit other) => true;
        public override bool Equals(object obj) => obj is Unit;
        public override int GetHashCode() => 0;
        public override string ToString() => "()";
    }
}
