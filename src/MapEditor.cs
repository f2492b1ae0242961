using System.IO;
using System.Threading;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Themes.Simple;
using Avalonia.Threading;

namespace Lorsavio
{
    /// <summary>
    /// Window that paints a level of tilesPerLine x tilesPerLine tiles and saves it as a PNG, one
    /// pixel a tile, in the folder CustomLevel reads.
    /// </summary>
    public class MapEditor : Window
    {
        /// <summary>
        /// The tile kinds, each with the pixel colour CustomLevel reads it by. Wall comes first, as
        /// every tile starts as wall.
        /// </summary>
        private static readonly string[] KIND_NAMES = { "Wall", "Floor", "Player", "Enemy", "Ranged Enemy", "Fuel", "Stairs" };
        private static readonly uint[] KIND_COLORS = { 0xff000000, 0xffffffff, 0xff0000ff, 0xffff0000, 0xffffa500, 0xff008000, 0xffffff00 };
        private const int PLAYER = 2;
        private const int STAIRS = 6;

        /// <summary>
        /// Kind of every tile, X as first and Y as second index, as in the world array.
        /// </summary>
        private int[,] tiles = new int[Level.tilesPerLine, Level.tilesPerLine];
        private ComboBox kindBox;
        private TextBox nameBox;
        private TextBlock messageText;

        /// <summary>
        /// Sets Avalonia up once, before the first window is made.
        /// </summary>
        static MapEditor()
        {
            AppBuilder.Configure<Application>().UsePlatformDetect().SetupWithoutStarting();
            Application.Current.Styles.Add(new SimpleTheme());
        }

        public MapEditor()
        {
            Title = "Map Editor";
            SizeToContent = SizeToContent.WidthAndHeight;

            kindBox = new ComboBox { ItemsSource = KIND_NAMES, SelectedIndex = 0, Width = 140 };
            nameBox = new TextBox { Watermark = "Level name", Width = 200 };
            Button saveButton = new Button { Content = "Save" };
            saveButton.Click += (sender, e) => Save();
            messageText = new TextBlock { Margin = new Thickness(4) };

            UniformGrid grid = new UniformGrid { Rows = Level.tilesPerLine, Columns = Level.tilesPerLine };
            for (int y = 0; y < Level.tilesPerLine; y++)
            {
                for (int x = 0; x < Level.tilesPerLine; x++)
                {
                    Button tile = new Button { Width = 22, Height = 22, Padding = new Thickness(0), Background = KindBrush(0) };
                    // Copies, so each tile's handler keeps its own cell.
                    int tileX = x, tileY = y;
                    tile.Click += (sender, e) =>
                    {
                        tiles[tileX, tileY] = kindBox.SelectedIndex;
                        tile.Background = KindBrush(kindBox.SelectedIndex);
                    };
                    grid.Children.Add(tile);
                }
            }

            StackPanel tools = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 4, Margin = new Thickness(4) };
            tools.Children.Add(kindBox);
            tools.Children.Add(nameBox);
            tools.Children.Add(saveButton);
            StackPanel layout = new StackPanel();
            layout.Children.Add(tools);
            layout.Children.Add(grid);
            layout.Children.Add(messageText);
            Content = layout;
        }

        private static IBrush KindBrush(int kind)
        {
            return new SolidColorBrush(Color.FromUInt32(KIND_COLORS[kind]));
        }

        /// <summary>
        /// Shows the window and returns only once it is closed, running Avalonia's loop meanwhile,
        /// so the game loop waits for it.
        /// </summary>
        public void ShowDialog()
        {
            CancellationTokenSource closed = new CancellationTokenSource();
            Closed += (sender, e) => closed.Cancel();
            Show();
            Dispatcher.UIThread.MainLoop(closed.Token);
        }

        /// <summary>
        /// Writes the map under the typed name, or says why not: CustomLevel needs a player tile to
        /// place the player and a stairs tile to let him leave.
        /// </summary>
        private void Save()
        {
            if (string.IsNullOrWhiteSpace(nameBox.Text))
            {
                messageText.Text = "Type a name for the level.";
                return;
            }
            if (!HasTile(PLAYER) || !HasTile(STAIRS))
            {
                messageText.Text = "The level needs a player tile and a stairs tile.";
                return;
            }

            using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(Level.tilesPerLine, Level.tilesPerLine))
            {
                for (int y = 0; y < Level.tilesPerLine; y++)
                {
                    for (int x = 0; x < Level.tilesPerLine; x++)
                    {
                        image.SetPixel(x, y, System.Drawing.Color.FromArgb(unchecked((int)KIND_COLORS[tiles[x, y]])));
                    }
                }
                // The same folder, relative to the working directory, that CustomLevel reads.
                image.Save(Path.Combine(@"../../../../CustomLevels/", nameBox.Text + ".png"), System.Drawing.Imaging.ImageFormat.Png);
            }
            messageText.Text = "Saved " + nameBox.Text + ".png";
        }

        private bool HasTile(int kind)
        {
            foreach (int tile in tiles)
            {
                if (tile == kind)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
