/*
 * Flies the plane through a time-trial level with the shared Game helpers and checks its Timer. A
 * ring adds bonus time that is used up before the main clock, the next waypoint clears that bonus,
 * and the run ends with a letter grade that stops time.
 */
using UnityEngine;
using Xunit;
using static Game;

public class TimeTrialTests
{
    [Fact]
    public void RingAddsBonusSpentFirstAnythingElseEndsItFinishGrades()
    {
        Flying(timeTrial: true);
        Timer timer = Plane.GetComponent<Timer>();
        FlyTo(1000);
        Assert.Equal(1, timer.score);
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Point").Length);
        Assert.Matches("^Rings: 1 - Time Left: [0-9]+s - Bonus Time: 10$", Text("Score"));
        // With 10 s of bonus, 60 frames pass without lowering timeLeft.
        float left = timer.timeLeft;
        Do("frames 60");
        Assert.Equal(left, timer.timeLeft);

        FlyTo(1500);
        Assert.Equal(0, timer.bonus);
        Do("frames 60");
        Assert.True(timer.timeLeft < left);

        FlyTo(5996);
        Do("frames 5");
        Assert.StartsWith("The time is up !! - Your grade is: ", Text("EndTXT"));
        Assert.True(Shown("EndTXT"));
        Assert.False(Shown("Score"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TimeRunningOutEndsWithGradeD()
    {
        Level(timeTrial: true);
        // 3610 frames outlast the clock, which stops at 0 instead of going negative, and a run
        // with no rings grades D.
        Do("frames 3610");
        Assert.Equal(0, Plane.GetComponent<Timer>().timeLeft);
        Assert.Equal("The time is up !! - Your grade is: D", Text("EndTXT"));
    }

    [Theory]
    [InlineData(100.5f, 0, 'S')]
    [InlineData(100f, 0, 'A')]
    [InlineData(80f, 0, 'B')]
    [InlineData(60f, 1, 'B')]
    [InlineData(60f, 0, 'C')]
    [InlineData(40f, 0, 'D')]
    public void GradeBounds(float timeLeft, int rings, char grade) => Assert.Equal(grade, new Timer().Finish(timeLeft, rings));
}
