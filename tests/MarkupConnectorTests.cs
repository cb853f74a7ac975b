/*
 * Checks that the markup compiler's connector, taken from the newest generated MainControl.g.cs
 * under src/obj, matches MainControl.Connector.cs connection id by connection id. Root finds the
 * solution folder, Connections reduces each file to a map from id to a one-line summary, and the
 * test compares the two maps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The markup compiler writes, for every connection id, the element type, field and handlers
/// that its own connector would use; MainControl.Connector.cs holds the connector that runs. When
/// the two disagree the screen fills the wrong fields or throws while it loads (the connector's
/// comment).
/// </summary>
public class MarkupConnectorTests
{
    static string Root()
    {
        string dir = AppContext.BaseDirectory;
        // Walks up from the test output folder. If no parent holds the solution file,
        // GetDirectoryName returns null and Path.Combine throws.
        while (!File.Exists(Path.Combine(dir, "Ixtelin.AvaT1Refresh.sln")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir;
    }

    /// <summary>Each connection id with its element type (short name), field and "event=handler" pairs.</summary>
    static Dictionary<int, string> Connections(string code)
    {
        // Blanks comment and #line lines so that text inside them cannot match the patterns below.
        code = Regex.Replace(code, @"^\s*(//|#line).*$", string.Empty, RegexOptions.Multiline);
        // Component cases are read only before IStyleConnector.Connect(. If that text is absent,
        // IndexOf gives -1 and Substring throws.
        int styleConnector = code.IndexOf("IStyleConnector.Connect(");
        string components = code.Substring(0, styleConnector);
        List<Match> cases = Regex.Matches(components, @"case (\d+):").Cast<Match>().ToList();
        var connections = new Dictionary<int, string>();
        for (int i = 0; i < cases.Count; i++)
        {
            int end = i + 1 < cases.Count ? cases[i + 1].Index : components.Length;
            string body = components.Substring(cases[i].Index, end - cases[i].Index);
            // Takes the cast before target, so "((System.Windows.Controls.Button)(target))" yields
            // "Button".
            string type = Regex.Match(body, @"([\w.]+)\)\)?\(?target").Groups[1].Value.Split('.').Last();
            string field = Regex.Match(body, @"this\.(\w+) = ").Groups[1].Value;
            // Pairs are sorted, so the order of the += lines does not matter.
            IEnumerable<string> events = Regex.Matches(body, @"\.(\w+) \+= new [\w.]+\(this\.(\w+)\)").Cast<Match>()
                .Select(m => m.Groups[1].Value + "=" + m.Groups[2].Value).OrderBy(s => s);
            connections.Add(int.Parse(cases[i].Groups[1].Value), type + " " + field + " " + string.Join(",", events));
        }
        string style = code.Substring(styleConnector);
        // Only the first style connection is read, stored under its negated id so it cannot
        // collide with a component id.
        connections.Add(-int.Parse(Regex.Match(style, @"case (\d+):|connectionId == (\d+)").Groups.Cast<Group>().Skip(1).First(g => g.Success).Value),
            Regex.Match(style, @"Event = [\w.]+\.(\w+);").Groups[1].Value + "=" + Regex.Match(style, @"Handler = new [\w.]+\(this\.(\w+)\)").Groups[1].Value);
        return connections;
    }

    [Fact]
    public void GeneratedConnectorMatchesConnectorFile()
    {
        string root = Root();
        string generated = Directory.GetFiles(Path.Combine(root, "src", "obj"), "MainControl.g.cs", SearchOption.AllDirectories)
            .OrderByDescending(File.GetLastWriteTimeUtc).First();
        Dictionary<int, string> expected = Connections(File.ReadAllText(Path.Combine(root, "src", "MainControl.Connector.cs")));
        Dictionary<int, string> actual = Connections(File.ReadAllText(generated));

        // The style connector uses id 2, which appears only as -2.
        Assert.Equal(Enumerable.Range(1, 115).Where(id => id != 2).Append(-2), expected.Keys);
        foreach (KeyValuePair<int, string> connection in expected)
        {
            Assert.True(actual.ContainsKey(connection.Key), "the markup has no connection id " + connection.Key);
            Assert.Equal(connection.Key + ": " + connection.Value, connection.Key + ": " + actual[connection.Key]);
        }
        // Catches ids that exist only in the generated code.
        Assert.Equal(expected.Count, actual.Count);
    }
}
