using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example as a fresh run of the app would, on a data folder of its own, and reads
// what the app printed.
public abstract class SceneTest : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory("data").FullName;
    readonly StringWriter output = new StringWriter();
    protected string Output => output.ToString();

    protected SceneTest()
    {
        Console.SetOut(output);
        Engine.roots.Clear();
        Settings.control = null;
    }

    protected void Begin(params string[] commands)
    {
        Program.Begin(data);
        foreach (var command in commands) Run(command);
    }

    // Runs a command and its frame; returns what they printed.
    protected string Run(string command)
    {
        int from = Output.Length;
        Program.Run(command);
        return Output.Substring(from);
    }

    protected static T Get<T>(string name) => Program.Find(name).GetComponent<T>();

    protected void Save(string file, bool evaluated, string[] user, string[] correct, int current = 1, int[] questions = null)
    {
        using var stream = File.Create(Path.Combine(data, file));
        new BinaryFormatter().Serialize(stream, new ExamData { IsEvaluated = evaluated, UserAnswers = user, selectAnswers = correct, currentQuestion = current, selectQuestions = questions });
    }

    public void Dispose()
    {
        Assert.DoesNotContain("Exception", Output);
        Directory.Delete(data, true);
    }
}
