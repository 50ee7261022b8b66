using System.Windows.Forms;
using System.Drawing;

public class SimpleDictionary : Form {
   private Label  	lblDict;
   private Button  	search;
   private ComboBox dict;
   private TextBox  word, r1, r2;
   private Panel    p12;
   
   public SimpleDictionary() {
      lblDict = new Label();
      search  = new Button();
      dict    = new ComboBox();
      word    = new TextBox();
      r1      = new TextBox();
      r2	  = new TextBox();
      p12     = new Panel();
      // Set form title
      Text    = " Simple dictionary application";
      // Set dictionary
      lblDict.Location = new System.Drawing.Point(20, 8);
      lblDict.Text = "Dictionary";
      lblDict.Size = new System.Drawing.Size(70, 20);
      dict.Location = new System.Drawing.Point(100, 5);
      dict.Size = new System.Drawing.Size(250, 25);
      string dataDir = System.IO.Path.Combine(System.Environment.CurrentDirectory, "data");
      string[] noDictsFound = new string[4] {" No dictionaries found in the \"data\" directory.", 
         " You can download free dictionaries at http://www.dicts.info/uddl.php", "", ""};
      if (System.IO.Directory.Exists(dataDir)) {
         System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(dataDir);
         System.IO.FileInfo[] fileInfos = di.GetFiles();
         if (fileInfos.Length > 0) {
            for (int i = 0; i < fileInfos.Length; i++)
               dict.Items.Add(fileInfos[i]);
            noDictsFound[0] = " Download full versions of dictionaries for free at";
            noDictsFound[1] = " http://www.Dicts.info";
            noDictsFound[2] = " Hundreds of dictionaries are available";
            noDictsFound[3] = " for more than 50 languages.";
            // The first file is preselected so a search works without choosing a dictionary.
            dict.Text = fileInfos[0].Name;
         }
      } else {
         r1.Text = @"\data directory does not exist!";
      }
      // This text stays until the first search replaces it.
      r1.Lines = noDictsFound;      
      // Set search text box
      word.Location = new System.Drawing.Point(400, 5);
      word.Size = new System.Drawing.Size(180, 25);
      word.KeyDown += new KeyEventHandler(word_Key);      
      // Set search button 
      search.Location = new System.Drawing.Point(610, 5);
      search.Size = new System.Drawing.Size(90, 22);
      search.Text = "&Search";
      search.Click += new System.EventHandler(search_Click);
      // Set panel to hold the text boxes
      p12.Size = new System.Drawing.Size(705, 535); 
      p12.Location = new System.Drawing.Point(3, 30);
      p12.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | 
	            AnchorStyles.Left | AnchorStyles.Right;
      // Define text boxes for output with scroll bars
      r1.Size= r2.Size = new System.Drawing.Size(350, 515);    
      r1.Multiline = r2.Multiline = true; 
       r1.ScrollBars= r2.ScrollBars= ScrollBars.Both;   
      r1.WordWrap  = r2.WordWrap  = false; 
      r1.ReadOnly  = r2.ReadOnly  = true;
      r1.BackColor = r2.BackColor = System.Drawing.SystemColors.Window;
      r1.Dock = DockStyle.Left;
      r2.Dock = DockStyle.Right;       
      // Add the components to the form
      SuspendLayout();
      ClientSize = new System.Drawing.Size(710, 570);
      Resize += new System.EventHandler(resize);
      p12.Controls.Add(r1);
      p12.Controls.Add(r2);
      Controls.AddRange(new Control[] {word, search, lblDict, dict, p12});
      ResumeLayout(false);
   } 
   
   // Handle Search button Click
   protected void search_Click(object sender, System.EventArgs e) {
      // Only search when a dictionary is named and the word is not blank.
      if (dict.Text.Length > 0 && word.Text.Trim().Length > 0)
		 find(dict.Text, word.Text, r1, r2);
      word.SelectAll();
   } // search_Click
   
   protected void word_Key(object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.Return) {
         search_Click(sender, e);
         word.SelectAll();
      } // Escape key clears the search word
      if (e.KeyCode == Keys.Escape)
         word.Text = "";      
   } // word_Key   
   
   protected void resize(object sender, System.EventArgs e) {
      // Each box takes half the panel minus 3 pixels. For example, a 705 wide panel gives 349.
      r1.Width = r2.Width = p12.Width/2-3;
   } // resize
   
   public static void find(
     string file, string word, TextBox r1, TextBox r2) { 
     // Search dictionary 
      try { // Process the file into rows and place 
		    //  lines with matches into array
		const int maxItems = 300; // Don't want to return too many		
         // The relative path resolves against the current directory, which is the same folder the
         // constructor listed as dataDir.
         System.IO.StreamReader sr = System.IO.File.OpenText(System.IO.Path.Combine("data", file));
         string input;
		 // Only comment and empty lines at the top of the file are skipped; later ones are
		 // searched like entries.
		 do {
			input = sr.ReadLine();
			// Test for comment lines and empty lines
		 } while (input == "" || input[0] == '#'); 
		 int iWord = 0, iDef = 0; // number of matches found		 
	     // Create temporary arrays with maxItems capacity to hold matches 
		 string[] mWord = new string[maxItems];
		 string[] mDef  = new string[maxItems];		 		
		 do {
		    // IndexOf(string) is case-sensitive and culture-sensitive, so "Word" will not match
		    // "word".
		    int match = input.IndexOf(word);
		    // skip matches inside a word: take the first at the start of the line or of a word
		    while (match > 0 && input[match-1] != '\t' && input[match-1] != ' ')
		       match = input.IndexOf(word, match+1);
		    if (match >=0) { // found at least one match	
				if (match == 0 || input[match-1] == '\t' || input[match-1] == ' ') {
				   // match found at the start of the line or of a word
				   int iTab =  input.IndexOf("\t");
     			   if (match < iTab) { // looking for match in the headword
				      // Once the array is full, further matches are dropped but the file is still
				      // read to the end. iWord then stays at maxItems.
				      if (iWord < maxItems) { // temp arrays not full
				           mWord[iWord] = input; iWord++;
				   }
				   // Search again from the tab so that a line matching in both parts is shown in
				   // both boxes.
				   match = input.IndexOf(word, iTab); 
				}
				if (match > iTab) {
				   if (iDef < maxItems) { // temp arrays not full
				        mDef[iDef] = input; iDef++;
				   }
  				}
			 }
		  }
		  input = sr.ReadLine();		  		  
		} while (input!=null); 						
		 // Create final arrays with iWord and iDef elements to be displayed
		 string[] allWords, allDefs;
		 // The arrays are cut to the counts so no blank rows are shown. For example, 12 matches
		 // give 12 lines.
		 allWords = new string[iWord]; allDefs = new string [iDef];
		 System.Array.Copy(mWord, allWords, iWord); 
		 System.Array.Copy(mDef,  allDefs,  iDef);
         r1.Lines = allWords;  r2.Lines = allDefs; // Everything's place in the boxes
		 // Show that there are more matches if line limits were reached
		 string more_matches = "\r\n  First " + maxItems + " matches listed";
		 // This is true whenever the cap was reached, including exactly 300 matches.
		 if (iWord >= maxItems) r1.AppendText(more_matches);
		 if (iDef  >= maxItems) r2.AppendText(more_matches);
         sr.Close();   
      } catch (System.Exception ex) {
         r1.Text = "Error: " + ex.Message;
      }
   } // find
      
   public static void Main() {
		Application.Run(new SimpleDictionary());
   } 
} // SimpleDictionary
