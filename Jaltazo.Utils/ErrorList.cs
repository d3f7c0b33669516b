/*
 * Holds an ordered, immutable sequence of Error values built from errors, from strings or from a
 * single error. Appending returns a new ErrorList and leaves the original as it was.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Jaltazo.Utils
{
    public struct ErrorList : IEnumerable<Error>
    {
        private readonly ImmutableList<Error> _list;

        public ErrorList(IEnumerable<Error> list)
        {
            // CreateRange copies the input, so later changes to the source sequence do not reach
            // this list.
            _list = ImmutableList.CreateRange(list);
        }

        public ErrorList(IEnumerable<string> list)
        {
            _list = ImmutableList.CreateRange(list.Select(e => new Error(e)));
        }

        public ErrorList(Error error)
        {
            _list = ImmutableList.Create(error);
        }

        private ErrorList(ImmutableList<Error> list)
        {
            _list = list;
        }

        /// <summary>
        /// default(ErrorList) leaves _list null, so Count, the indexer and enumeration throw on it.
        /// Empty holds a real zero-length list instead.
        /// </summary>
        public static ErrorList Empty => new ErrorList(ImmutableList.Create<Error>());
        
        // immutable!
        public ErrorList Append(string error)
        {
            // The string becomes an Error through the implicit conversion, and Add returns a new
            // list.
            return new ErrorList(_list.Add(error));
        }


        public int Count => _list.Count;
        public Error this[int index] => _list[index];
        
        public IEnumerator<Error> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _list.GetEnumerator();
    }
}
