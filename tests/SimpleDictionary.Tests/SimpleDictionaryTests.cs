/*
 * Tests for the SimpleDictionary window: each one writes dictionary files into a "data" folder
 * under a fresh temporary current directory, opens the window and checks what its controls show.
 * The nested Window subclass reaches the controls by type and dock side, and calls the protected
 * key handler directly. The constructor and Dispose share the folder and the saved current
 * directory, so each test runs in isolation and leaves nothing behind.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Each test starts the window as Main does, in a new folder made the current directory.
// They stand in one class, so xunit runs them one at a time.
public class SimpleDictionaryTests : System.IDisposable {
   private readonly string home = System.Environment.CurrentDirectory;
   private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
   private Window window;

   /// <summary>
   /// Searching for "house" should put only "house" on the left and, on the right, the two lines
   /// whose definition holds "house". "lighthouse" and "mouse" show up on neither side.
   /// </summary>
   private static readonly string[] words = {
      "# house words", "", "house\tdas Haus", "lighthouse\tder Leuchtturm",
      "mouse\tdie Maus", "doghouse\ta house for a dog", "cat\tsmall house animal"};

   // The form with its own controls found by type, and the protected key handler
   private class Window : SimpleDictionary {
      public TextBox Word { get { return Controls.OfType<TextBox>().Single(); } }
      public ComboBox Dict { get { return Controls.OfType<ComboBox>().Single(); } }
      public Panel Panel { get { return Controls.OfType<Panel>().Single(); } }
      /// <summary>
      /// The two result boxes share one panel, so they are told apart by their dock side rather
      /// than by type.
      /// </summary>
      public TextBox Headwords { get { return Box(DockStyle.Left); } }
      public TextBox Definitions { get { return Box(DockStyle.Right); } }
      private TextBox Box(DockStyle dock) {
         return Panel.Controls.OfType<TextBox>().Single(box => box.Dock == dock);
      }
      public void SearchFor(string text) {
         Word.Text = text;
         Controls.OfType<Button>().Single().PerformClick();
      }
      /// <summary>
      /// Calls the handler directly, so no real keyboard focus or message loop is needed.
      /// </summary>
      public void Key(Keys key) { word_Key(Word, new KeyEventArgs(key)); }
   }

   public SimpleDictionaryTests() {
      Directory.CreateDirectory(folder);
      System.Environment.CurrentDirectory = folder;
   }

   /// <summary>
   /// The old current directory is restored before the delete, so the folder is not in use when it
   /// is removed recursively.
   /// </summary>
   public void Dispose() {
      if (window != null) window.Dispose();
      System.Environment.CurrentDirectory = home;
      Directory.Delete(folder, true);
   }

   private static void Dictionary(string name, params string[] lines) {
      // Calling this a second time is harmless, because CreateDirectory does nothing if the folder
      // already exists.
      Directory.CreateDirectory("data");
      File.WriteAllLines(Path.Combine("data", name), lines);
   }

   private Window Start() {
      window = new Window();
      window.Show();
      return window;
   }

   [Fact]
   public void ListsEveryDictionaryAndChoosesOne() {
      Dictionary("a.txt", words);
      Dictionary("b.txt", words);
      Window w = Start();
      // The names are sorted here because the window's listing order is not assumed.
      string[] names = w.Dict.Items.Cast<FileInfo>().Select(f => f.Name).OrderBy(n => n).ToArray();
      Assert.Equal(new[] {"a.txt", "b.txt"}, names);
      Assert.Contains(w.Dict.Text, names);
      Assert.Equal(" Download full versions of dictionaries for free at", w.Headwords.Lines[0]);
   }

   [Theory]
   [InlineData(false)]
   [InlineData(true)]
   public void OpensAndSaysSoWhenNoDictionaryIsFound(bool emptyDataFolder) {
      // Both cases are covered: no "data" folder at all, and an empty one.
      if (emptyDataFolder) Directory.CreateDirectory("data");
      Window w = Start();
      Assert.Empty(w.Dict.Items);
      Assert.Equal(" No dictionaries found in the \"data\" directory.", w.Headwords.Lines[0]);
   }

   [Fact]
   public void SearchButtonListsHeadwordsLeftAndDefinitionsRight() {
      Dictionary("en-de.txt", words);
      Window w = Start();
      w.SearchFor("house");
      Assert.Equal(new[] {"house\tdas Haus"}, w.Headwords.Lines);
      Assert.Equal(new[] {"doghouse\ta house for a dog", "cat\tsmall house animal"}, w.Definitions.Lines);
      // A search for blanks keeps the earlier results. A search for "ouse" finds nothing, so a
      // part of a word is no match.
      w.SearchFor("  ");
      Assert.Equal(new[] {"house\tdas Haus"}, w.Headwords.Lines);
      w.SearchFor("ouse");
      Assert.Equal("", w.Headwords.Text + w.Definitions.Text);
   }

   [Fact]
   public void EnterSearchesAndEscapeClearsTheWord() {
      Dictionary("en-de.txt", words);
      Window w = Start();
      w.Word.Text = "mouse";
      w.Key(Keys.Return);
      Assert.Equal(new[] {"mouse\tdie Maus"}, w.Headwords.Lines);
      w.Key(Keys.Escape);
      Assert.Equal("", w.Word.Text);
   }

   [Fact]
   public void SearchReadsTheDictionaryChosenInTheList() {
      Dictionary("a.txt", "house\tfrom a.txt");
      Dictionary("b.txt", "house\tfrom b.txt");
      Window w = Start();
      w.Dict.SelectedIndex = 1;
      w.SearchFor("house");
      // The expected name comes from item 1 itself, since item 1 need not be b.txt.
      Assert.Equal(new[] {"house\tfrom " + ((FileInfo) w.Dict.Items[1]).Name}, w.Headwords.Lines);
   }

   [Fact]
   public void WideningSharesThePanelBetweenTheBoxes() {
      Window w = Start();
      int before = w.Panel.Width;
      w.Width += 200;
      Assert.Equal(before + 200, w.Panel.Width);
      // Each box gets half the panel width minus 3; for example, a 606-wide panel gives boxes 300
      // wide.
      Assert.Equal(w.Panel.Width / 2 - 3, w.Headwords.Width);
      Assert.Equal(w.Panel.Width / 2 - 3, w.Definitions.Width);
   }

   [Fact]
   public void FindListsAtMost300AndReportsADictionaryItCannotOpen() {
      // There are 301 lines, one more than the cap, and each line holds "house" in both its
      // headword and its definition.
      Dictionary("big.txt", Enumerable.Range(1, 301).Select(i => "house " + i + "\thouse " + i).ToArray());
      Window w = Start();
      w.SearchFor("house");
      foreach (TextBox box in new[] {w.Headwords, w.Definitions}) {
         Assert.Equal(300, box.Lines.Count(line => line.StartsWith("house ")));
         Assert.Equal("  First 300 matches listed", box.Lines.Last());
      }
      // The list still holds the deleted file, so the next search hits a missing file and must
      // report it by name.
      File.Delete(Path.Combine("data", "big.txt"));
      w.SearchFor("house");
      Assert.StartsWith("Error: ", w.Headwords.Text);
      Assert.Contains("big.txt", w.Headwords.Text);
   }
}
