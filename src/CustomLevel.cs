using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Drawing;

namespace Lorsavio
{
    class CustomLevel : Level
    {

        //Texture variables
        Texture2D wallTexture;
        Texture2D activeWallTexture;
        Texture2D fuelTexture;

        //Image variables
        public static List<Bitmap> levelInputImages;
        public static int NumberOfCustomLevels { get; set; }

        //2d array of strings that contains the color hex value for every tile in the room
        //This includes the tiles the room is generated from
        string[,] colorData;

        //Strings that equal the different genreation objects
        private const string PLAYER_SPAWN_COLOR = "ff0000ff";
        private const string ENEMY_SPAWN_COLOR = "ffff0000";
        private const string RANGED_ENEMY_SPAWN_COLOR = "ffffa500";
        private const string FUEL_SPAWN_COLOR = "ff008000";
        private const string STAIRS_SPAWN_COLOR = "ffffff00";

        /// <summary>
        /// Resets the shared image list and count, so building a second CustomLevel makes the
        /// images be read again.
        /// </summary>
        public CustomLevel()
        {
            colorData = new string[tilesPerLine, tilesPerLine];
            // The images read by an earlier run are let go before the list is made anew.
            CustomLevel.levelInputImages?.ForEach(image => image.Dispose());
            CustomLevel.levelInputImages = new List<Bitmap>();
            CustomLevel.NumberOfCustomLevels = 0;

            //Level textures
            wallTexture = Game1.wallTexture;
            activeWallTexture = Game1.activeWallTexture;
            fuelTexture = Game1.fuelTexture;

            //Create World Array
            WorldArray = new GameObject[tilesPerLine, tilesPerLine];

            //Creates all lists
            emptyGameTilePositions = new List<Vector2>();
            emptyRoomTilePositions = new List<Vector2>();
            roomItems = new List<RoomItem>();
            roomEnemies = new List<RoomCharacter>();
            roomAttacks = new List<Attack>();
            roomEffects = new List<SpecialEffect>();

            //Sets the current level to this instance.
            Level.CurrentLevel = this;
        }

        //Creates the custom level inside of Level.cs
        public override void CreateLevel()
        {

            //Clear all Lists
            emptyRoomTilePositions.Clear();
            emptyGameTilePositions.Clear();
            roomEnemies.Clear();
            roomItems.Clear();
            roomAttacks.Clear();
            roomEffects.Clear();

            //Reset all counts
            roomItemIndex = 0;
            roomEnemiesIndex = 0;
            roomAttacksIndex = 0;
            roomEffectsIndex = 0;

            //First fill the world with tiles
            FillWorld();

            //Read the images
            GetImagesInFolder();

            // Must run after GetImagesInFolder fills the list; Game1.levelIndex must be below
            // NumberOfCustomLevels or the lookup throws.
            ReadImageData();

            //Edit the world with the image of the current level
            CreateCustomLevel();
        }



        //This method basically reads the color data in the image and then ADDS it to a 2d array
        public void ReadImageData()
        {
            for (int i = 0; i < tilesPerLine; i++)
            {
                for (int j = 0; j < tilesPerLine; j++)
                {
                    // Colour.Name yields lowercase ARGB hex such as "ff0000ff" for unnamed
                    // colours, which is what the spawn constants compare against. Each image must
                    // be at least tilesPerLine pixels on each side or GetPixel throws.
                    colorData[j, i] = CustomLevel.levelInputImages[Game1.levelIndex].GetPixel(j, i).Name;
                }
            }
        }



        //Places the objects in the world from the color data; the first array index is the pixel's x value
        public void CreateCustomLevel()
        {
            // Every tile exists from FillWorld; a spawn or blank pixel keeps the tile but moves it
            // to (-gridSpotSize, -gridSpotSize), off screen, so any other colour leaves a wall.
            for (int i = 0; i < tilesPerLine; i++)
            {
                for (int j = 0; j < tilesPerLine; j++)
                {
                    //Spawns the player
                    if (colorData[j, i] == PLAYER_SPAWN_COLOR)
                    {
                        // With several player pixels the last one scanned wins, scanning row by
                        // row.
                        Game1.player.Position = Level.WorldArray[j, i].Position;
                        Level.WorldArray[j, i].Position = new Vector2(-gridSpotSize, -gridSpotSize);
                    }

                    //Spawns the normal enemy
                    else if (colorData[j, i] == ENEMY_SPAWN_COLOR)
                    {
                        // Index must equal the enemy's place in roomEnemies, hence the counter
                        // rises in step with each Add.
                        roomEnemies.Add(new Enemy1(Game1.enemyDownTexture, Level.WorldArray[j, i].Position, 3, 15, roomEnemiesIndex, 1, 1));
                        Level.WorldArray[j, i].Position = new Vector2(-gridSpotSize, -gridSpotSize);
                        roomEnemiesIndex += 1;
                    }

                    //Spawns the shooting enemy
                    else if (colorData[j, i] == RANGED_ENEMY_SPAWN_COLOR)
                    {
                        roomEnemies.Add(new Enemy2(Game1.penguinDownTexture, Level.WorldArray[j, i].Position, 3, 30, roomEnemiesIndex, 1, 2));
                        Level.WorldArray[j, i].Position = new Vector2(-gridSpotSize, -gridSpotSize);
                        roomEnemiesIndex += 1;
                    }


                    //Spawns a fuel can
                    else if (colorData[j, i] == FUEL_SPAWN_COLOR)
                    {
                        roomItems.Add(new Fuel(fuelTexture, Level.WorldArray[j, i].Position, 1, roomItemIndex));
                        Level.WorldArray[j, i].Position = new Vector2(-gridSpotSize, -gridSpotSize);
                        roomItemIndex += 1;
                    }

                    //Spawns the stairs
                    else if (colorData[j, i] == STAIRS_SPAWN_COLOR)
                    {
                        // Only one stairs object is kept; later stairs pixels replace earlier
                        // ones.
                        Game1.stairs = new Stairs(Game1.stairsTexture, Level.WorldArray[j, i].Position, 1);
                        Level.WorldArray[j, i].Position = new Vector2(-gridSpotSize, -gridSpotSize);
                    }

                    //Empty or white pixels stay blank
                    else if (colorData[j, i] == "0" || colorData[j, i] == "ffffffff")
                    {
                        Level.WorldArray[j, i].Position = new Vector2(-gridSpotSize, -gridSpotSize);
                    }

                }
            }
        }


        //Gets the input images and then stores them in a list.
        public void GetImagesInFolder()
        {
            // Path is relative to the working directory; files come back in whatever order the
            // file system gives, which sets level order.
            String[] files = System.IO.Directory.GetFiles(@"../../../../CustomLevels/", "*.png");



            //Gets the amount of input images.
            NumberOfCustomLevels = files.Length;

            //Creates a list of the levels in the given directory.
            if (levelInputImages.Count == 0)
            {
                // Images load only once; later calls update the count but keep the old list, so a
                // folder change is not picked up.
                for (int i = 0; i < files.Length; i++)
                {
                    levelInputImages.Add(new Bitmap(files[i]));
                }

            }
        }



    }
}
