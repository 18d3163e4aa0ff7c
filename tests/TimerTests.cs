using UnityEngine;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TimerTests
{
    //the objects Timer looks up: the airplane carrying it, the Score and EndTXT texts, a ring and the finish
    static Timer Fly()
    {
        Host.Reset();
        foreach (string name in new[] { "Score", "EndTXT" })
        {
            GameObject text = new GameObject(name);
            text.AddComponent<MeshRenderer>();
            text.AddComponent<TextMesh>();
        }
        GameObject plane = new GameObject("AIRPLANE");
        plane.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 60);
        plane.AddComponent<Collider>();
        foreach ((string tag, float z) in new[] { ("Point", 10f), ("Finish", 30f) })
        {
            GameObject gate = new GameObject(tag);
            gate.tag = tag;
            gate.transform.position = new Vector3(0, 0, z);
            gate.AddComponent<Collider>().isTrigger = true;
        }
        return plane.AddComponent<Timer>();
    }

    [Fact]
    public void RingAddsBonusSpentFirstAndFinishGrades()
    {
        Timer timer = Fly();
        for (int i = 0; i < 12; i++) Host.Frame();
        Assert.Equal(1, timer.score);
        Assert.Null(GameObject.Find("Point"));
        Assert.Equal(60 - 10 / 60f, timer.timeLeft, 3);
        Assert.Equal("Rings: 1 - Time Left: 60s - Bonus Time: 10", GameObject.Find("Score").GetComponent<TextMesh>().text);

        for (int i = 0; i < 30; i++) Host.Frame();
        Assert.Equal("The time is up !! - Your grade is: B", GameObject.Find("EndTXT").GetComponent<TextMesh>().text);
        Assert.True(GameObject.Find("EndTXT").GetComponent<Renderer>().enabled);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TimeRunningOutEndsWithGradeD()
    {
        Timer timer = Fly();
        timer.transform.position = new Vector3(100, 0, 0);
        for (int i = 0; i < 60 * 61; i++) Host.Frame();
        Assert.Equal(0, timer.timeLeft);
        Assert.Equal("The time is up !! - Your grade is: D", GameObject.Find("EndTXT").GetComponent<TextMesh>().text);
    }

    [Theory]
    [InlineData(100.5f, 0, 'S')]
    [InlineData(100f, 0, 'A')]
    [InlineData(80f, 0, 'B')]
    [InlineData(60f, 1, 'B')]
    [InlineData(40f, 0, 'D')]
    public void GradeBounds(float timeLeft, int rings, char grade) => Assert.Equal(grade, new Timer().Finish(timeLeft, rings));
}
