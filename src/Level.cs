using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Drawing;
using Microsoft.Xna.Framework.Media;
using Color = Microsoft.Xna.Framework.Color;



namespace Lorsavio
{
    public class Level
    {
        //Set to the currently active level
        public static Level CurrentLevel { get; set; }

        //An array of Game objects that make up the level being displayed
        private static GameObject[,] worldArray = new GameObject[tilesPerLine,tilesPerLine];

        //The width and height of an individual worldArray cell, in pixels
        public static int gridSpotSize = 32;
        //The amount of tiles (Wall textures) fit in a single key on the world array
        public static int tilesPerLine = 25;
        //The dimensions of the entire world array in pixels
        public static Size WORLD_SIZE = new Size(gridSpotSize * tilesPerLine, gridSpotSize * tilesPerLine);

        public static Color worldColor = Color.White;

        //Minimum amount of spaces generator will keep clear before spawning anything in a Room
        private static int SPAWN_BUFFER = 8;
        //Maximum amount of Rooms to be spawned in a level
        private static int MAX_ROOMS = 10;
        //Minimum amount of Rooms to be spawned in a level
        private static int MINIMUM_ROOMS = 8;
        //The largest a Room can be (measured in gridSpotSize)
        private static int MAX_ROOM_SIZE = 6;
        //The smallest a Room can be (measured in gridSpotSize)
        private static int MINIMUM_ROOM_SIZE = 3;
        //Percentage chance that a fuel canister will spawn in a valid spot
        private static int FUEL_SPAWN_CHANCE = 3;
        //Percentage chance that an enemy will spawn in a valid spot
        private static int ENEMY_SPAWN_CHANCE = 2;

        //prevents enemies from spawning in wall tiles
        public static List<Vector2> emptyGameTilePositions;
        public static List<Vector2> emptyRoomTilePositions;
        private bool changeRoomColor;

        //List of all the Entity objects stored in the Room
        public static List<RoomItem> roomItems;
        public static List<RoomCharacter> roomEnemies;
        public static List<Attack> roomAttacks;
        public static List<SpecialEffect> roomEffects;

        //Indexes that keep track of each Entity created
        public static int roomItemIndex = 0;
        public static int roomEnemiesIndex = 0;
        public static int roomAttacksIndex = 0;
        public static int roomEffectsIndex = 0;

        //Random number generator for all procedural generation functions
        private Random rng = new Random();

        //Textures that the wall sprites can be. Set depending on whether the game is in forest or castle modes
        private Texture2D wallTexture;
        private Texture2D activeWallTexture;

        public static GameTime levelTime;

        //Textures for critical game objects that appear in levels
        private Texture2D fuelTexture;
        private Texture2D heartContainerTexture;

        //bool variable for forest or castle mode
        public static bool forestMode = true;

        //Positions and sizes of the current and previous rooms
        private static Vector2 currentRoom;
        private static Vector2 previousRoom;
        private static Vector2 currentRoomSize;
        private static Vector2 previousRoomSize;

        public Level()
        {
            //Set the level properties of a newly-instantiated and empty Level object
            wallTexture = Game1.wallTexture;
            activeWallTexture = Game1.activeWallTexture;
            fuelTexture = Game1.fuelTexture;
            heartContainerTexture = Game1.heartContainerTexture;
            worldArray = new GameObject[tilesPerLine, tilesPerLine];

            //Instantiate new empty lists of Entity objects
            emptyGameTilePositions = new List<Vector2>();
            emptyRoomTilePositions = new List<Vector2>();
            roomItems = new List<RoomItem>();
            roomEnemies = new List<RoomCharacter>();
            roomAttacks = new List<Attack>();
            // The new attack list is empty, so its index starts again.
            roomAttacksIndex = 0;
            roomEffects = new List<SpecialEffect>();

            CurrentLevel = this;

        }

        //Public access to worldArray
        public static GameObject[,] WorldArray
        {
            get { return worldArray; }
            set { worldArray = value; }
        }

        public virtual void CreateLevel()
        {
            //clear all entities from the level lists and reset index keeping trackers
            emptyRoomTilePositions.Clear();
            emptyGameTilePositions.Clear();
            roomEnemies.Clear();
            roomAttacks.Clear();
            roomItems.Clear();
            roomEffects.Clear();
            roomItemIndex = 0;
            roomEnemiesIndex = 0;
            roomAttacksIndex = 0;
            // The first room of the new floor has no earlier room to tunnel from.
            previousRoom = Vector2.Zero;

            // On floors 0 and below, the walls are white. Otherwise the bit-2 test of levelIndex
            // switches between arming changeRoomColor and, in castle mode, rolling a new tint.
            if (Game1.levelIndex < 1)
            {
                worldColor = Color.White;
            }
            else if (changeRoomColor == true && forestMode == false && (Game1.levelIndex & 2) == 0)
            {
                // Each channel ranges from 20 to 229, since the upper bound is exclusive. The tint
                // only affects walls created after this, in FillWorld.
                worldColor = new Color(rng.Next(20, 230), rng.Next(20, 230), rng.Next(20, 230));
                changeRoomColor = false;
            }
            else if ((Game1.levelIndex & 2) != 0)
            {
                changeRoomColor = true;
            }

            // FillWorld must run before any room is carved. It rebuilds every cell as a wall, so
            // carving then only rewrites positions on existing Wall objects.
            FillWorld();

            //Generate a number of Rooms between our defined maximum and minimum
            int amountOfRooms = rng.Next(MINIMUM_ROOMS, MAX_ROOMS + 1);
            for (int i = 0; i < amountOfRooms; i++)
            {
                CreateRoom();
            }

            //Fill the Rooms with procedural objects
            FillRooms();
            // Spawns the player on the first carved tile, which comes from the first room created.
            // FillRooms starts at SPAWN_BUFFER, so no item or enemy spawns on the first 8 carved
            // tiles around the player.
            Game1.player.Position = emptyGameTilePositions[0];
            // Stairs go on the last room tile, which belongs to the last room whose tiles were
            // added. A room that lands only on cells already carved adds nothing, so this is not
            // always the last room created.
            Game1.stairs = new Stairs(Game1.stairsTexture, emptyRoomTilePositions[emptyRoomTilePositions.Count - 1], 1);
            Console.WriteLine("X: " + Game1.stairs.Position.X + " Y: " + Game1.stairs.Position.Y);

            
        }

        public void CreateRoom()
        {


            //Reset the current and previous rooms
            currentRoom.X = rng.Next(1, tilesPerLine - 1);
            currentRoom.Y = rng.Next(1, tilesPerLine - 1);
            // Sizes range from MINIMUM_ROOM_SIZE to MAX_ROOM_SIZE, which is 3 to 6 tiles per side.
            currentRoomSize = new Vector2(rng.Next(MINIMUM_ROOM_SIZE, MAX_ROOM_SIZE + 1), rng.Next(MINIMUM_ROOM_SIZE, MAX_ROOM_SIZE + 1));

            //Delete the Wall objects in the worldArray and add those tiles to the list of valid empty tiles
            for (int i = 0; i < currentRoomSize.X; i++)
            {
                for (int j = 0; j < currentRoomSize.Y; j++)
                {
                    // Row and column 24 are never carved, so the grid always keeps a solid border.
                    // Tiles that would fall past it are skipped, which can leave a room smaller
                    // than its rolled size.
                    if ((currentRoom.X + j) <= tilesPerLine - 2 && (currentRoom.Y + i) <= tilesPerLine - 2)
                    {
                        // Carving uses the loop's i and j crossed over: j moves along X within the
                        // room's height and i along Y within its width. With size (5, 3), the room
                        // is 3 cells wide and 5 tall.
                        if (worldArray[(int)currentRoom.X + j, (int)currentRoom.Y + i].Position.X != -gridSpotSize)
                        {
                            emptyRoomTilePositions.Add(worldArray[(int)currentRoom.X + j, (int)currentRoom.Y + i].Position);
                            emptyGameTilePositions.Add(worldArray[(int)currentRoom.X + j, (int)currentRoom.Y + i].Position);
                        }
                        // A Position of (-gridSpotSize, -gridSpotSize) marks a cell as carved. The
                        // check above uses that mark so each cell's position is listed at most
                        // once, even when rooms overlap.
                        worldArray[(int)currentRoom.X + j, (int)currentRoom.Y + i].Position = new Vector2(-gridSpotSize, -gridSpotSize);
                    }
                }
            }
            //Create the tunnel to the next Room
            CreateTunnel();
            // The next CreateRoom call tunnels from this room, so each room links only to the one
            // created just before it.
            previousRoom = currentRoom;
            previousRoomSize = currentRoomSize;
        }

        public void CreateTunnel()
        {
            // The first room has no earlier room to join. previousRoom is (0, 0) at the start of
            // each floor, and room origins are drawn from 1 to 23, so a zero coordinate means no
            // room exists yet.
            if (previousRoom.X != 0 && previousRoom.Y != 0)
            {
                Vector2 leftOrRight = new Vector2(1, 1);
                Vector2 previousRoomPosition = new Vector2(0, 0);
                Vector2 currentRoomPosition = new Vector2(0, 0);

                do
                {
                    // rng.Next takes an exclusive upper bound. For a room of size 3, this picks an
                    // offset of 0 or 1, so the exit never lies on the room's last row or column.
                    previousRoomPosition.X = rng.Next(0, (int)previousRoomSize.X - 1);
                    previousRoomPosition.Y = rng.Next(0, (int)previousRoomSize.Y - 1);
                } while (previousRoomPosition.X + previousRoom.X >= tilesPerLine - 1 || previousRoomPosition.Y + previousRoom.Y >= tilesPerLine - 1);

                do
                {
                    // This uses the same exclusive bound and border retry as the previous room's
                    // exit.
                    currentRoomPosition.X = rng.Next(0, (int)currentRoomSize.X - 1);
                    currentRoomPosition.Y = rng.Next(0, (int)currentRoomSize.Y - 1);
                } while (currentRoomPosition.X + currentRoom.X >= tilesPerLine - 1 || currentRoomPosition.Y + currentRoom.Y >= tilesPerLine - 1);

                Vector2 previousRoomExitPoint = new Vector2(previousRoom.X + previousRoomPosition.X, previousRoom.Y + previousRoomPosition.Y);
                Vector2 currentRoomExitPoint = new Vector2(currentRoom.X + currentRoomPosition.X, currentRoom.Y + currentRoomPosition.Y);

                // The corridor is an L shape that starts at the previous room's exit. It first
                // runs horizontally to the current exit's X, then vertically to its Y. For exits
                // (4,10) and (9,6), it runs from (4,10) to (9,10), then to (9,6).
                if (currentRoomExitPoint.X < previousRoomExitPoint.X)
                {
                    leftOrRight.X = -1;
                }

                if (currentRoomExitPoint.Y < previousRoomExitPoint.Y)
                {
                    leftOrRight.Y = -1;
                }
                int distanceToTravelX = Math.Abs((int)previousRoomExitPoint.X - (int)currentRoomExitPoint.X);
                int distanceToTravelY = Math.Abs((int)previousRoomExitPoint.Y - (int)currentRoomExitPoint.Y);

                        //Carve horizontal tunnel
                        for (int i = 0; i <= distanceToTravelX; i++)
                        {
                            // Corridor tiles go into emptyGameTilePositions only, never into
                            // emptyRoomTilePositions, so the stairs can never spawn in a corridor.
                            if (worldArray[(int)(previousRoomExitPoint.X + (i*leftOrRight.X)), (int)(previousRoomExitPoint.Y)].Position.X != -gridSpotSize)
                            {
                                //Adding this new empty grid cell to the list of valid empty tiles
                                emptyGameTilePositions.Add(worldArray[(int)(previousRoomExitPoint.X + (i * leftOrRight.X)), (int)(previousRoomExitPoint.Y)].Position);
                            }
                            //Delete the Wall object
                            worldArray[(int)(previousRoomExitPoint.X + (i * leftOrRight.X)), (int)(previousRoomExitPoint.Y)].Position = new Vector2(-gridSpotSize, -gridSpotSize);

                        }

                        // This moves to the corner of the L, so the vertical leg starts where the
                        // horizontal leg ended.
                        previousRoomExitPoint.X += distanceToTravelX * leftOrRight.X;

                        //Carve vertical tunnel
                        for (int i = 0; i <= distanceToTravelY; i++)
                        {
                            if (worldArray[(int)(previousRoomExitPoint.X), (int)(previousRoomExitPoint.Y + (i * leftOrRight.Y))].Position.X != -gridSpotSize)
                            {
                                emptyGameTilePositions.Add(worldArray[(int)(previousRoomExitPoint.X), (int)(previousRoomExitPoint.Y + (i * leftOrRight.Y))].Position);
                            }
                            worldArray[(int)(previousRoomExitPoint.X), (int)(previousRoomExitPoint.Y + (i * leftOrRight.Y))].Position = new Vector2(-gridSpotSize, -gridSpotSize);
                        }
            }
        }
        //Instantiates the world
        public void FillWorld()
        {
            for (int i = 0; i < tilesPerLine; i++)
            {
                for (int j = 0; j < tilesPerLine; j++)
                {
                    if (forestMode == true)
                    {
                        // In forest mode, walls take the second wall texture set straight from
                        // Game1, not the fields cached in the constructor.
                        worldArray[j, i] = new Wall(Game1.wall2Texture, Game1.activeWall2Texture, new Vector2(j * gridSpotSize, i * gridSpotSize), new Vector2(j, i), worldColor);
                    }
                    else 
                    {
                        worldArray[j, i] = new Wall(wallTexture, activeWallTexture, new Vector2(j * gridSpotSize, i * gridSpotSize), new Vector2(j, i), worldColor);
                    }
                }
            }
        }

        //Whether or not our randomly generated game entities spawn
        public void FillRooms()
        {
            for (int i = SPAWN_BUFFER; i < emptyGameTilePositions.Count; i++)
            {
                int randomNumber = rng.Next(0, 100);
                int randomNumber2 = rng.Next(0, 100);

                //Check to see if we give this Room a fuel canister or healthpack
                if (randomNumber < FUEL_SPAWN_CHANCE)
                {
                    int x = rng.Next(0, 100);
                    // Of the tiles that spawn an item, 98% get fuel and 2% get a health container.
                    if (x < 98)
                    {
                        // Each entity stores its list position as Index. The index counter goes up
                        // with every Add, so Index always matches the entity's place in the list.
                        roomItems.Add(new Fuel(fuelTexture, emptyGameTilePositions[i], 1, roomItemIndex));
                    }
                    else
                    {
                        roomItems.Add(new HealthContainer(heartContainerTexture, emptyGameTilePositions[i], 6, roomItemIndex));
                    }
                    roomItemIndex++;
                }

                //Check to see if we give this Room an enemy
                if (randomNumber2 < ENEMY_SPAWN_CHANCE)
                {
                    if (forestMode == false)
                    {
                        // Values 0 to 8 are possible, so 3 in 9 castle enemies are Enemy2 and the
                        // rest are Enemy1. Forest mode spawns only Enemy1.
                        int num = rng.Next(0, 9);
                        if (num < 3)
                        {
                            roomEnemies.Add(new Enemy2(Game1.penguinDownTexture, emptyGameTilePositions[i], 3, 30, roomEnemiesIndex, 1, 2));
                            roomEnemiesIndex++;
                        }
                        else
                        {
                            roomEnemies.Add(new Enemy1(Game1.enemyDownTexture, emptyGameTilePositions[i], 3, 15, roomEnemiesIndex, 1, 1));
                            roomEnemiesIndex++;
                        }
                    }
                    else
                    {
                        roomEnemies.Add(new Enemy1(Game1.enemyDownTexture, emptyGameTilePositions[i], 3, 15, roomEnemiesIndex, 1, 1));
                        roomEnemiesIndex++;
                    }
                }
            }


        }

        //Updates moving objects in world
        public void UpdateEnemies(GameTime gameTime)
        {
            levelTime = gameTime;
            if (roomEnemies.Count > 0)
            {
                for (int i = 0; i < roomEnemies.Count; i++)
                {
                    ((Enemy1)roomEnemies[i]).CollideWithPlayer(Game1.player, gameTime);
                    // Each frame, an enemy moves with a 1-in-4 chance. An Enemy2 attacks with a
                    // 1-in-18 chance.
                    int num = rng.Next(0, 4);
                    if (num == 0)
                    {
                        ((Enemy1)roomEnemies[i]).EnemyMove(worldArray, Game1.stairs.Position, gameTime);
                    }
                    num = rng.Next(0, 18);
                    if (num == 0)
                    {
                        if (roomEnemies[i].GetType() == typeof(Enemy2))
                        {
                            ((Enemy2)roomEnemies[i]).EnemyAttack(gameTime);
                        }
                    }
                }
            }
            for (int i = 0; i < roomAttacks.Count; i++)
            {
                roomAttacks[i].CollideWithPlayer(Game1.player, gameTime);
            }
        }

        public static void RemoveListEntity(String entityType, int listIndex)
        {
            switch (entityType)
            {
                case "RoomItem":
                    // The item's type is read before the bounds check below, so an out-of-range
                    // listIndex throws here.
                    if (roomItems[listIndex].GetType() == typeof(Fuel))
                    {
                        Game1.player.FuelCount = Game1.player.FuelCount + 1;
                    }
                    else if (roomItems[listIndex].GetType() == typeof(HealthContainer))
                    {
                        Game1.player.Health = Game1.player.Health + 1;
                    }
                    if (roomItems.Count > listIndex && listIndex >= 0)
                    {
                        roomItems.RemoveAt(listIndex);
                    }
                    SoundManager.PlaySound(Game1.itemCollectSound, levelTime);
                    // After RemoveAt, every later entity shifts down one place. Reducing their
                    // stored Index keeps each Index equal to its list position.
                    for (int i = listIndex; i < roomItems.Count; i++)
                    {
                        roomItems[i].Index = roomItems[i].Index - 1;
                    }
                    if (roomItemIndex > 0)
                        roomItemIndex--;
                    break;
                case "Enemy":
                    if (roomEnemies.Count > listIndex && listIndex >= 0)
                    {
                        roomEnemies.RemoveAt(listIndex);
                    }
                    SoundManager.PlaySound(Game1.enemyDamagedSound, levelTime);
                    for (int i = listIndex; i < roomEnemies.Count; i++)
                    {
                        ((Enemy1)roomEnemies[i]).Index = ((Enemy1)roomEnemies[i]).Index - 1;
                    }
                    if (roomEnemiesIndex > 0)
                        roomEnemiesIndex--;
                    break;
                case "Attack":
                    if (roomAttacks.Count > listIndex && listIndex >= 0)
                    {
                        roomAttacks.RemoveAt(listIndex);
                    }
                    for (int i = listIndex; i < roomAttacks.Count; i++)
                    {
                        // Attacks and effects already at Index 0 are not reduced, so Index never
                        // goes negative.
                        if (roomAttacks[i].Index != 0)
                        {
                            roomAttacks[i].Index = roomAttacks[i].Index - 1;
                        }
                    }
                    if (roomAttacksIndex > 0)
                        roomAttacksIndex--;
                    break;
                case "SpecialEffect":
                    if (roomEffects.Count > listIndex && listIndex >= 0)
                    {
                        roomEffects.RemoveAt(listIndex);
                    }
                    for (int i = listIndex; i < roomEffects.Count; i++)
                    {
                        if (roomEffects[i].Index != 0)
                        {
                            roomEffects[i].Index = roomEffects[i].Index - 1;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        //Main draw function
        public void Draw(SpriteBatch spriteBatch)
        {
            // A wall's texture is updated from the grid before it is drawn, so it can reflect
            // which neighbouring cells are carved.
            foreach (GameObject theObject in Level.WorldArray)
            {
                if (theObject != null)
                {
                    // if the object is a wall, call its texture update method
                    if (theObject is Wall)
                    {
                        ((Wall)theObject).TextureUpdate(worldArray);
                    }
                    //Then draw it
                    theObject.Draw(spriteBatch);
                }
            }

            if (roomItems.Count > 0)
            {
                foreach (RoomItem theObject in roomItems)
                {
                    if (theObject != null)
                    {
                        theObject.Draw(spriteBatch);
                    }
                }
            }

            if (roomEnemies.Count > 0)
            {
                foreach (RoomCharacter theObject in roomEnemies)
                {
                    if (theObject != null)
                    {
                        theObject.Draw(spriteBatch);
                    }
                }
            }

            if (roomAttacks.Count > 0)
            {
                foreach (Attack theObject in roomAttacks)
                {
                    if (theObject != null)
                    {
                        theObject.Draw(spriteBatch);
                    }
                }
            }

            if (roomEffects.Count > 0)
            {
                foreach (SpecialEffect theObject in roomEffects)
                {
                    // Effects that are not active stay in the list but are not drawn.
                    if (theObject != null && theObject.Active)
                    {
                        theObject.Draw(spriteBatch);
                    }
                }
            }
        }
    }
}
