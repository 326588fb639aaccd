using System;
using Xunit;

/// <summary>
/// The game's countdown timers (TimeFactory, TimeManager), run by the booted game's clock.
/// </summary>
public class TimerTests
{
    [Fact]
    public void ATimerRestartedFromItsEndHandlerRunsAgain()
    {
        TestGame.PlayIntro();
        int ends = 0;
        Action<CountDownTimer> end = null;
        end = timer =>
        {
            ends++;
            if (ends < 3)
                TimeFactory.Generate(RecordType.SecondUpdateTimer, 1f, timer).End = end;
        };
        TimeFactory.Generate(RecordType.SecondUpdateTimer, 1f, null).End = end;

        TestGame.Run("wait 3.5");

        Assert.Equal(3, ends);
    }
}
