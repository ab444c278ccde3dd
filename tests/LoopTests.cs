// Called as a release build calls it, without DEBUG.
#undef DEBUG
using Xunit;
using static Helpers;

public class LoopTests
{
    [Fact]
    public void While1StopsWhenToldAndLogsAnInfiniteLoop()
    {
        int calls = 0;
        Assert.Equal("", Logged(() => SoldanexFor.While1(() => ++calls == 3)));
        Assert.Equal(3, calls);
        Assert.Contains("Error: Inf loop", Logged(() => SoldanexFor.While1(() => false)));
    }
}
