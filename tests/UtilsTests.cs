/*
 * Pins down the Outcome type and the small helpers by example. Each test builds values through
 * their construction paths or chains, then checks both the result and which callbacks ran, using a
 * list or counter as a trace. Show flattens any outcome to text, so success and error cases
 * compare as plain strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jaltazo.Utils;
using Xunit;

namespace Jaltazo.Tests
{
    public class OutcomeTests
    {
        static Outcome<int> Ok(int value) => value;
        static Outcome<int> Fail(string error) => new Error(error);
        static string Show(Outcome<int> outcome) => outcome.Match(v => $"ok {v}", e => string.Join(",", e));

        [Fact]
        public void MadeFromValueErrorAndErrorList()
        {
            Assert.Equal("ok 5", Show(5.AsOutcome()));
            Assert.Equal("bad", Show(new Error("bad").AsOutcome<int>()));
            Assert.Equal("a,b", Show(new ErrorList(new[] { "a", "b" }).AsOutcome<int>()));
            Assert.True(Fail("x").IsError);
            Assert.Equal(5, Ok(5).Result);
            // Reading the side an outcome does not hold throws InvalidOperationException, in
            // either direction.
            Assert.Throws<InvalidOperationException>(() => Fail("x").Result);
            Assert.Throws<InvalidOperationException>(() => Ok(5).Error);
            Assert.Throws<ArgumentNullException>(() => new Outcome<string>((string)null));
            // Outcomes compare equal both to a bare value with the same content and to each other.
            Assert.True(Ok(5) == 5);
            Assert.True(Ok(5) == Ok(5));
            Assert.True(Ok(5) != 6);
        }

        [Fact]
        public void FromCallsOnlyTheChosenSide()
        {
            int errorsBuilt = 0;
            // The error factory is a lambda and is not called when the condition is true, as the
            // counter shows.
            Assert.Equal("ok 1", Show(Outcome.From(true, () => 1, () => { errorsBuilt++; return new Error("no"); })));
            Assert.Equal(0, errorsBuilt);
            Assert.Equal("no", Show(Outcome.From<int>(false, () => throw new Exception(), new Error("no"))));
            Assert.Equal("no", Show(Outcome.From(false, 1, () => new ErrorList(new[] { "no" }))));
        }

        [Fact]
        public void TryTurnsExceptionsIntoErrorsAndRunsFinally()
        {
            int cleanups = 0;
            // The cleanup action runs once per call, whether the body returns or throws, hence
            // two.
            Assert.Equal("ok 3", Show(Outcome.Try(() => 3, e => new ErrorList(new Error(e.Message)), () => cleanups++)));
            Assert.Equal("boom", Show(Outcome.Try<int>(() => throw new Exception("boom"), e => new ErrorList(new Error(e.Message)), () => cleanups++)));
            Assert.Equal(2, cleanups);
            Assert.Equal("caught", Show(Outcome.Try<int>(() => throw new Exception(), e => Fail("caught"))));
        }

        [Fact]
        public void ChainsStopAtTheFirstError()
        {
            var seen = new List<string>();
            // 5 + 1 is 6, which is doubled to 12. Tee sees 12 and passes the outcome on unchanged.
            Assert.Equal("ok 12", Show(Ok(5).Bind(v => Ok(v + 1)).Map(v => v * 2).Tee(v => seen.Add($"tee {v}"))));
            // The first failure is kept and the later Bind, Map and Tee are skipped, so neither
            // "second" nor "never" appears.
            Assert.Equal("first", Show(Fail("first").Bind(v => Fail("second")).Map(v => v * 2).Tee(v => seen.Add("never"))));
            // The extra argument 2 is handed to the function along with the value, giving 7.
            Assert.Equal("ok 7", Show(Ok(5).Bind((a, v) => Ok(a + v), 2)));
            Assert.Equal(new[] { "tee 12" }, seen);
            Assert.Equal("yes", Ok(1).Match("yes", "no"));
            Assert.Equal("no", Fail("x").Match(v => "yes", "no"));
        }

        [Fact]
        public void SuccessAndErrorHandlersRunOnTheirOwnBranch()
        {
            var seen = new List<string>();
            Ok(1).Success(v => seen.Add("success")).Failure(e => seen.Add("failure"))
                .OnSuccess(v => seen.Add("onSuccess")).OnError(e => seen.Add("onError"));
            Fail("x").Success(v => seen.Add("success")).Failure(e => seen.Add("failure " + e[0]))
                .OnSuccess(v => seen.Add("onSuccess")).OnError(e => seen.Add("onError " + e.Count));
            // Each handler ran once, and only on its own branch, in chain order. The failure
            // handlers see the error list, whose first message is x and whose count is 1.
            Assert.Equal(new[] { "success", "onSuccess", "failure x", "onError 1" }, seen);
            Assert.Equal("ok 2", Show(Ok(1).Success(v => Ok(v + 1))));
        }

        [Fact]
        public async Task AsyncChainsOnTasks()
        {
            var seen = new List<string>();
            // The value goes 2 → 3 → 30 → 31 → 62 through the binds and maps. Tee and tap both see
            // 62, and the parameterless TapAsync runs its task too.
            var ok = await Task.FromResult(Ok(2))
                .BindAsync(v => Ok(v + 1))
                .BindAsync(v => Task.FromResult(Ok(v * 10)))
                .MapAsync(v => v + 1)
                .MapAsync(v => Task.FromResult(v * 2))
                .TeeAsync(v => seen.Add($"tee {v}"))
                .TapAsync(v => seen.Add($"tap {v}"))
                .TapAsync(() => Task.Run(() => seen.Add("tapAsync")))
                .MatchAsync(v => $"ok {v}", e => "error");
            Assert.Equal("ok 62", ok);

            // Starting from a failed task, every step is skipped and MatchAsync's error branch
            // returns the message.
            var error = await Task.FromResult(Fail("bad"))
                .BindAsync(v => Task.FromResult(Ok(v)))
                .MapAsync(v => v + 1)
                .TeeAsync(v => seen.Add("never"))
                .TapAsync(v => seen.Add("never"))
                .MatchAsync(v => Task.FromResult("ok"), e => e[0].Value);
            Assert.Equal("bad", error);
            Assert.Equal(new[] { "tee 62", "tap 62", "tapAsync" }, seen);

            Assert.Equal("ok", await Task.FromResult(Ok(1)).MatchAsync(v => Task.FromResult("ok"), e => Task.FromResult("error")));
            Assert.Equal("error", await Task.FromResult(Fail("x")).MatchAsync(v => "ok", e => Task.FromResult("error")));
            // With only a success function given, a failure yields the default of int, 0.
            Assert.Equal(0, await Task.FromResult(Fail("x")).MatchAsync(v => v));
        }

        [Fact]
        public async Task AsyncOnOutcomes()
        {
            Assert.Equal("ok 4", Show(await Ok(2).BindAsync(v => Task.FromResult(Ok(v * 2)))));
            Assert.Equal("x", Show(await Fail("x").MapAsync(v => Task.FromResult(v * 2))));
            Assert.Equal("ok 6", Show(await Ok(2).MapAsync(v => Task.FromResult(v * 3))));
            Assert.Equal("ok", await Ok(1).FoldAsync(v => "ok", e => Task.FromResult("error")));
            Assert.Equal("x", await Fail("x").FoldAsync(v => Task.FromResult("ok"), e => e[0].Value));
            // FoldAsync and MatchAsync accept a sync function, an async function or a fixed value
            // for each branch.
            Assert.Equal("none", await Fail("x").FoldAsync(v => Task.FromResult("ok"), "none"));
            Assert.Equal("error 1", await Fail("x").MatchAsync("ok", e => Task.FromResult($"error {e.Count}")));
            Assert.Equal("default", await Fail("x").MatchAsync(v => Task.FromResult("ok"), "default"));
            int tees = 0;
            await Ok(1).TeeAsync(v => Task.Run(() => tees++));
            await Fail("x").TeeAsync(v => Task.Run(() => tees++));
            // The async tee ran for the success only.
            Assert.Equal(1, tees);
        }

        [Fact]
        public async Task FromAsyncAndAsOutcomeAsync()
        {
            Assert.Equal("ok 1", Show(await Outcome.FromAsync(true, () => Task.FromResult(1), () => new Error("no"))));
            Assert.Equal("no", Show(await Outcome.FromAsync(false, 1, () => Task.FromResult(new Error("no")))));
            Assert.Equal("ok 8", Show(await Task.FromResult(8).AsOutcomeAsync()));
            Assert.Equal("late", Show(await Task.FromResult(new Error("late")).AsOutcomeAsync<int>()));
        }
    }

    public class UtilsTests
    {
        [Fact]
        public void ErrorComparesByMessage()
        {
            // A string converts straight to an Error, and equality and ordering then follow the
            // message.
            Error error = "a";
            Assert.Equal(new Error("a"), error);
            Assert.True(error != "b");
            Assert.True(error.CompareTo("b") < 0);
            Assert.Equal("a", error.ToString());
        }

        [Fact]
        public void ErrorListAppendLeavesTheOriginal()
        {
            var list = new ErrorList(new Error("a"));
            // Append returns a new list, and the original still holds one error.
            var longer = list.Append("b");
            Assert.Equal(1, list.Count);
            Assert.Equal(new[] { "a", "b" }, longer.Select(e => e.Value));
            Assert.Empty(ErrorList.Empty);
        }

        [Fact]
        public void TuesdayOfWeek()
        {
            var sunday = new DateTime(2026, 12, 20, 9, 30, 0);
            // A Sunday moves forward two days to the Tuesday and keeps its time of day, so the
            // week runs Sunday to Saturday.
            Assert.Equal(new DateTime(2026, 12, 22, 9, 30, 0), sunday.GetTuesdayOfWeek());
            // A Saturday moves back four days to the same Tuesday, and the Tuesday itself stays
            // where it is.
            Assert.Equal(new DateTime(2026, 12, 22), new DateTime(2026, 12, 26).GetTuesdayOfWeek());
            Assert.Equal(new DateTime(2026, 12, 22), new DateTime(2026, 12, 22).GetTuesdayOfWeek());
        }

        [Fact]
        public void ForEachPipeAndTee()
        {
            var seen = new List<int>();
            new[] { 1, 2, 3 }.ForEach(seen.Add);
            Assert.Equal(new[] { 1, 2, 3 }, seen);
            // Pipe feeds the value into a function and returns its result: 2 doubled is 4, which
            // is then turned to text.
            Assert.Equal("4", 2.Pipe(v => v * 2).Pipe(v => v.ToString()));
            5.Tee(seen.Add);
            Assert.Equal(5, seen.Last());
            // Unit.Outcome is a success holding Unit.Default, the value that repository saves
            // return.
            Assert.Equal(Unit.Default, Unit.Outcome.Result);
        }
    }
}
