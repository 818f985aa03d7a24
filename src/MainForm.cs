/*
 * Main window of the editor. The constructor builds the #CDev working folders under the root
 * folder and starts a fresh error.log. Each button handler creates a tool object, runs one of its
 * methods synchronously on the UI thread and then reports completion in a message box. Handlers
 * are tied to buttons in InitializeComponent, and the names do not line up, for example the Save
 * Terrain.txt button calls button1_Click. The completion message appears whenever the tool method
 * returns, including when the tool has caught and logged an error.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace AetherialModEditor
{
    public partial class MainForm : Form
    {
        //Get Module folder of the Exe
        public string GetRootFolderPath()
        {
            // Same root-folder rule as in the tool classes: the path up to the first
            // AetherialModEditor in the assembly location, or the whole location if that text is
            // missing or at index 0.
            var RootFolderPathLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
            int indexOfEXE = RootFolderPathLocation.IndexOf("AetherialModEditor");
            if (indexOfEXE > 0)
                RootFolderPathLocation = RootFolderPathLocation.Substring(0, indexOfEXE);
            return RootFolderPathLocation;
        }
        public MainForm()
        {
            InitializeComponent();
            //Create Folders If dont exist
            string rootLocation = GetRootFolderPath();
            // CreateDirectory also creates missing parent folders and does nothing for folders
            // that already exist, so running it on every start is harmless and keeps later
            // CreateText calls under #CDev from failing on a missing folder.
            System.IO.Directory.CreateDirectory(rootLocation + "\\#CDev");
            System.IO.Directory.CreateDirectory(rootLocation + "\\#CDev\\regions");
            System.IO.Directory.CreateDirectory(rootLocation + "\\#CDev\\data");
            System.IO.Directory.CreateDirectory(rootLocation + "\\#CDev\\logs");
            System.IO.Directory.CreateDirectory(rootLocation + "\\#CDev\\map");
            System.IO.Directory.CreateDirectory(rootLocation + "\\#CDev\\localisation\\replace");
            System.IO.Directory.CreateDirectory(rootLocation + "\\#CDev\\RHG\\bookmarks");
            System.IO.Directory.CreateDirectory(rootLocation + "\\#CDev\\RHG\\history");
            System.IO.Directory.CreateDirectory(rootLocation + "\\#CDev\\RHG\\output");
            // CreateText truncates an existing error.log, so the log holds only entries from the
            // current run; the tool classes add to it with AppendAllText.
            using (StreamWriter file = System.IO.File.CreateText(rootLocation + "\\#CDev\\logs\\error.log"))
            {
                file.WriteLine("[" + DateTime.Now.ToString("h:mm:ss") + "] Cat is True!");
            }
        }

        /// <summary>
        /// Wired to the Save Terrain.txt button; SaveTerrainTXT reads its map files outside any try
        /// block, so a missing one throws out of this handler before the message box is shown.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {//Read terrain
            ReadTerrain readTerrain = new ReadTerrain();
            readTerrain.SaveTerrainTXT();
            MessageBox.Show("Terrain is Read - FIles are Created or Rewritten!");
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Wired to the Get All Province Names button; errors inside SaveAllProvNames are logged
        /// there, so this message appears even after a failed run.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            //All Names
            GetAllProvNames getAllProvNames = new GetAllProvNames();
            getAllProvNames.SaveAllProvNames();
            MessageBox.Show("All Prov Names are Written!");
        }

        private void button1_Click_2(object sender, EventArgs e)
        {
            RecreateTerrain recreateTerrain = new RecreateTerrain();
            recreateTerrain.RecrateTerrainTXT();
            MessageBox.Show("Terrain.txt is Recreated!");
        }

        /// <summary>
        /// MessageBox.Show blocks until OK is pressed, so the timing note is seen before the
        /// long-running GetEventInfo call freezes the window.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {//Event Info
            MessageBox.Show("Press OK To run the Script!\nNote, that events, removed by ading # in code can be not recognised by code.\n You will find the eventinfo.csv in #CDev/data/ folder.\n SCRIPT TAKES approximatly 1 minute to read 200 events.");
            EventInfo eventInfo = new EventInfo();
            eventInfo.GetEventInfo();
            MessageBox.Show("Events are Loaded!\n Check the the eventinfo.csv in #CDev/data/ folder.");
        }

        private void button1_Click_3(object sender, EventArgs e)
        {//Pictures
            UniquePicturesCheck uniquePicturesCheck = new UniquePicturesCheck();
            uniquePicturesCheck.PerformUniquePictureCheck();
            MessageBox.Show("Unique Pictures are checked!\n Check the the EventPicturesData.csv in #CDev/data/ folder.");
        }

        private void button4_Click(object sender, EventArgs e)
        {//Localisation Compare
            CompareLocalisation compareLocalisation = new CompareLocalisation();
            compareLocalisation.PerformLocalisationCompare();
            MessageBox.Show("Localisation is Compared!\n Check the LocalisationDoc folder.");
        }

        private void button5_Click(object sender, EventArgs e)
        {//Localisation Creation Based on LocalisationDoc Files
            //Be sure, that the EN localisation directory is empty 
            CreateLocalisation createLocalisation = new CreateLocalisation();
            createLocalisation.PerformLocalisationCreation();
            MessageBox.Show("Localisation is Created!\n Check the Localisation folder.");
        }

        private void button6_Click(object sender, EventArgs e)
        {//Ruler History Generation  
            RulerHistoryGenerator rulerHistoryGenerator = new RulerHistoryGenerator();
            rulerHistoryGenerator.PerformRulerHistoryGeneration();
            MessageBox.Show("Ruler History is Created!\n Check the RHG Folder.");
        }

        private void button7_Click(object sender, EventArgs e)
        {
            RulerHistoryCleaner rulerHistoryCleaner = new RulerHistoryCleaner();
            rulerHistoryCleaner.PerformRulerHistoryClearing();
            MessageBox.Show("Ruler History is CLEANED!\n Check the RHG Folder.");
        }

        private void button8_Click(object sender, EventArgs e)
        {
            ProvinceNaming provinceNaming = new ProvinceNaming();
            provinceNaming.PerformProvinceNaming();
            MessageBox.Show("Provinces are Named!\n Check the Localisation Folder.");
        }

        private void button9_Click(object sender, EventArgs e)
        {
            ProvinceDuplicationCheck provinceDuplicationCheck = new ProvinceDuplicationCheck();
            provinceDuplicationCheck.PerformProvinceDuplicationCheck();
            MessageBox.Show("Provinces are Checked for name Duplications!\n Check the Logs Folder.");
        }
    }
}
