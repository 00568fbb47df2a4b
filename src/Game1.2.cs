using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Final_Saber
{
    public class Terrain
    {
        Game1 mainGame;
        Texture2D floorTile;
        Texture2D coverTile;
        Texture2D wallTile;
        float[] tileLocation = new float[2];
        public List<Rectangle> wallRectangles = new List<Rectangle>();
        public List<WallType> wallTypes = new List<WallType>();
        //The idea of this class (Terrain is to create the solidwalls and floor for combat, also there will exist cover points, these
        //also act as obstacles to further stop troopers from say, walking down the whole width of the level and going for the player, rather
        //they have to pass some obstacles.
        int columns = 20;
        int rows = 25;
        public Terrain(Game1 game, int xLocation, int yLocation)
        {
            mainGame = game;
            floorTile = mainGame.Content.Load<Texture2D>("FloorTile");
            coverTile = mainGame.Content.Load<Texture2D>("CoverTile");
            wallTile = mainGame.Content.Load<Texture2D>("WallTile");
            tileLocation[0] = xLocation;
            tileLocation[1] = yLocation;
        }
        //These functions just clear things up
        void AddRectangle(int column, int row, WallType typeofWall)
        {
            // Tiles are 125 px squares. The -33 shift matches the one in DrawFloor so that walls
            // sit exactly on floor tiles. For example, column 2 with tileLocation[0] = 0 gives x =
            // 250 - 33 = 217.
            wallRectangles.Add(new Rectangle((int)tileLocation[0] + 125 * column - 33, (int)tileLocation[1] + 125 * row, 125, 125));
            // wallTypes[i] always describes wallRectangles[i]. Both lists are only ever appended
            // here together, so the indices stay paired.
            wallTypes.Add(typeofWall);
        }

        public void Update(GameTime gameTime)
        {
            //This updates to the actual movement of the level (We want the level to move relative to the player's movement)
            tileLocation[0] += mainGame.playerMovement[0];
            tileLocation[1] += mainGame.playerMovement[1];
            //Now just building the level, first just clear previous rectangles
            wallTypes.Clear();
            wallRectangles.Clear();
            //This is to clear the walls before we start drawing new ones
            //All this code is drawing the walls for the level and its obstacles.
            for (int i = 0; i < columns; i++)
                AddRectangle(i, 0, WallType.solid);
            for (int i = 1; i < rows - 1; i++)
            {
                AddRectangle(0, i, WallType.solid);
                AddRectangle(columns - 1, i, WallType.solid);
            }
            for (int i = 0; i < columns; i++)
                AddRectangle(i, rows - 1, WallType.solid);
            for (int i = 1; i < 8; i++)
            {
                AddRectangle(i, 20, WallType.solid);
            }
            for (int i = 12; i < columns; i++)
            {
                AddRectangle(i, 20, WallType.solid);
            }
            for (int i = 0; i < 3; i++)
            {
                for (int j = 1; j < 7; j++)
                {
                    AddRectangle(j, 20 + (i + 1), WallType.solid);
                }
                for (int j = 13; j < columns; j++)
                {
                    AddRectangle(j, 20 + (i + 1), WallType.solid);
                }
            }
            for (int i = 11; i < 15; i++)
            {
                AddRectangle(i, 16, WallType.solid);
            }
            for (int i = 0; i < 5; i++)
            {
                AddRectangle(14, 11 + i, WallType.solid);
            }
            for (int i = 0; i < 6; i++)
            {
                AddRectangle(14, 4 + i, WallType.solid);
            }
            // Cover tiles block only shots from shooters who are not standing (see Shot.Update),
            // so they can share the same list as solid walls.
            AddRectangle(15, 12, WallType.cover);
            AddRectangle(15, 8, WallType.cover);
            AddRectangle(11, 13, WallType.cover);
            AddRectangle(12, 13, WallType.cover);
            for (int i = 5; i < 9; i++)
            {
                AddRectangle(i, 16, WallType.solid);
            }
            for (int i = 0; i < 5; i++)
            {
                AddRectangle(5, 11 + i, WallType.solid);
            }
            for (int i = 0; i < 6; i++)
            {
                AddRectangle(5, 4 + i, WallType.solid);
            }
            AddRectangle(4, 12, WallType.cover);
            AddRectangle(4, 8, WallType.cover);
            AddRectangle(7, 13, WallType.cover);
            AddRectangle(8, 13, WallType.cover);
            AddRectangle(9, 10, WallType.cover);
            AddRectangle(10, 10, WallType.cover);
            AddRectangle(7, 7, WallType.cover);
            AddRectangle(8, 7, WallType.cover);
            AddRectangle(11, 7, WallType.cover);
            AddRectangle(12, 7, WallType.cover);
            AddRectangle(1, 5, WallType.cover);
            AddRectangle(18, 5, WallType.cover);
        }
        public void DrawFloor(SpriteBatch spriteBatch, GameTime gameTime)
        {
            spriteBatch.Begin();
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    // With 20 columns, j % 24 never wraps, so each floor tile lines up with the
                    // rectangle AddRectangle gives the same column and row.
                    spriteBatch.Draw(floorTile, new Vector2(tileLocation[0] + 125 * (j % 24) - 33, tileLocation[1] + 125 * i), Color.White);
                }
            }
            //Drawing just the floor is a little different, I created a tile and now just drawing it with an index that drops off at 24, so now we don't
            //have a long rectangle for the floor, it actually more looks like tiles.
            spriteBatch.End();
        }
        public void DrawCover(SpriteBatch spriteBatch, GameTime gameTime)
        {
            spriteBatch.Begin();
            for (int i = 0; i < wallRectangles.Count(); i++)
            {
                //Loop through our list of wallRectangles and store the type of rectangle they hold, if solid, do nothing, if cover, draw, 
                //This allows you to walk through the cover, hence its a obstacle, but doesn't hard block like a wall.
                if (wallTypes[i] == WallType.cover)
                {
                    spriteBatch.Draw(coverTile, new Vector2(wallRectangles[i].X, wallRectangles[i].Y), Color.White);
                }
            }
            spriteBatch.End();
        }
        public void DrawWalls(SpriteBatch spriteBatch, GameTime gameTime)
        {
            spriteBatch.Begin();
            for (int i = 0; i < wallRectangles.Count(); i++)
            {
                //Opposite of DrawCover
                if (wallTypes[i] != WallType.cover)
                {
                    spriteBatch.Draw(wallTile, new Vector2(wallRectangles[i].X, wallRectangles[i].Y), Color.White);
                }
            }
            spriteBatch.End();
        }
    }

    public class Droid
    {
        Game1 mainGame;
        Texture2D droidImage;
        public Rectangle droidRectangle;
        DroidAction droidAction = DroidAction.moving;
        DroidAction oldDroidAction = DroidAction.still;
        public List<Shot> listofShots = new List<Shot>();
        public List<int> bannedFrom = new List<int>();
        public List<int> beenSince = new List<int>();
        //In the array droidLocation, "0" represents the x, while "1" represents the y-coordinate.
        //The following variables are for determining how many frames and what type of verticies I have for the animation.
        
        
        public float[] droidLocation = new float[2];
        public int rows;
        public int columns;
        public int currentFrame;
        public int totalFrames;
        float droidRotation = 0;
        public int targetedFor = 0;
        public bool alive = true;
        public float health = 15;
        public int instanceNumber;
        public int trooperTarget = -1;
        int timetoWait = 2;
        int timeBetweenShots = 30;


        public Droid(Game1 game, int xLocation, int yLocation, int instance)
        {
            instanceNumber = instance;
            droidLocation[0] = xLocation;
            droidLocation[1] = yLocation;
            mainGame = game;
            droidImage = mainGame.Content.Load<Texture2D>("DroidStillAtlas");
            //When he is first loaded he is just standing still.
            rows = 1;
            columns = 1;
            totalFrames = 1;
            currentFrame = 0;
        }
        public void Update(GameTime gameTime)
        {
            // The 285 px box is centred on droidLocation and is rebuilt even when the droid is
            // dead. Because of that, shots check alive before they count a hit.
            droidRectangle = new Rectangle((int)droidLocation[0] - 140, (int)droidLocation[1] - 140, 285, 285);
            if (alive)
            {
                for (int i = 0; i < beenSince.Count(); i++)
                {
                    beenSince[i]++;
                }
                // The assignment is looked up by instanceNumber, so instanceNumber must be a valid
                // index into droidManager[0].droidsAssignment.
                if (mainGame.droidManager[0].droidsAssignment[instanceNumber] == DroidAssignment.search)
                {
                    List<float> distancefromtrooper = new List<float>();
                    Vector2 droid = new Vector2(droidLocation[0], droidLocation[1]);
                    for (int trooperLoop = 0; trooperLoop < mainGame.trooperList.Count(); trooperLoop++)
                    {
                        Vector2 trooper = new Vector2(mainGame.trooperList[trooperLoop].trooperLocation[0], mainGame.trooperList[trooperLoop].trooperLocation[1]);
                        distancefromtrooper.Add(Vector2.Distance(droid, trooper));
                    }
                    // Troopers 4000 px or more away are never chosen. If no trooper qualifies (all
                    // dead, banned or too far), tempIndex stays 0, so trooper 0 becomes the target
                    // and the alive check below decides what happens.
                    float lowestvalue = 4000;
                    int tempIndex = 0;
                    for (int loop = 0; loop < distancefromtrooper.Count(); loop++)
                    {
                        //We try to target the closest trooper, but there is a catch. Droid's target troopers are stored, a
                        //If the target has been around too long, the bannedFrom function prevents the droid from targeting them again
                        //this way there is a lot of unpredictability. If there is only one trooper left (the closest), then that is who 
                        //they shall attack regardless.
                        bool target = true;
                        // bannedFrom holds indexes into trooperList, which are compared against
                        // the loop index.
                        for (int findPlayer = 0; findPlayer < bannedFrom.Count(); findPlayer++)
                        {
                            if (loop == bannedFrom[findPlayer])
                            {
                                target = false;
                                break;
                            }
                        }
                        if (distancefromtrooper[loop] < lowestvalue && mainGame.trooperList[loop].alive && target)
                        {
                            lowestvalue = distancefromtrooper[loop];
                            tempIndex = loop;
                        }
                    }
                    // targetedFor counts consecutive frames spent on the same trooper, so it
                    // restarts whenever the target changes. DroidManager bans the target once this
                    // count passes 300, and restarts the count.
                    if (trooperTarget != tempIndex)
                        targetedFor = 0;
                    trooperTarget = tempIndex;

                    if (trooperTarget != -1)
                    {
                        // Only frames spent within the 400 px firing range count towards the ban.
                        if (lowestvalue < 400)
                            targetedFor++;

                        if (mainGame.trooperList[trooperTarget].alive)
                        {
                            // The cooldown only runs down while the target is alive. At 30 frames
                            // per shot, that is two shots a second at 60 updates per second.
                            timeBetweenShots--;
                            // The angle is taken from the vector pointing from the trooper to the
                            // droid. Subtracting cos and sin therefore steps the droid towards the
                            // trooper at 2 px per frame.
                            float droidXComponent = droidLocation[0] - mainGame.trooperList[trooperTarget].trooperLocation[0];
                            float droidYComponent = droidLocation[1] - mainGame.trooperList[trooperTarget].trooperLocation[1];
                            droidRotation = (float)Math.Atan2(droidYComponent, droidXComponent);
                            Vector2 droidPosition = new Vector2(droidLocation[0], droidLocation[1]);
                            Vector2 trooper = new Vector2(mainGame.trooperList[trooperTarget].trooperLocation[0],
                                mainGame.trooperList[trooperTarget].trooperLocation[1]);
                            float distance = Vector2.Distance(droidPosition, trooper);
                            // 400 px is the range where the droid stops walking and starts firing.
                            // This is the same threshold used for targetedFor.
                            if (distance >= 400)
                            {
                                droidAction = DroidAction.moving;
                                droidLocation[0] -= (float)(2 * Math.Cos(droidRotation));
                                droidLocation[1] -= (float)(2 * Math.Sin(droidRotation));
                            }
                            else
                            {
                                droidAction = DroidAction.still;
                                if (timeBetweenShots <= 0)
                                {
                                    // The shot carries the target's stance. It can only kill a
                                    // trooper whose standing flag matches, and it passes over
                                    // cover only when that flag is true.
                                    bool standing = true;
                                    if (!mainGame.trooperList[trooperTarget].standing)
                                        standing = false;
                                    //Just fire some shots at the player, :P
                                    listofShots.Add(new Shot(mainGame, WhoIsShooting.spiderDroid, droidLocation[0], droidLocation[1], droidRotation,
                                        standing, false));
                                    listofShots[listofShots.Count() - 1].PlacetoGo(droidRotation, mainGame.mouseState.X, mainGame.mouseState.Y);
                                    // The cooldown resets only when a shot is actually fired.
                                    timeBetweenShots = 30;
                                }

                            }
                        }

                    }
                    // Clearing the target after it dies lets the next search pick a new trooper,
                    // and stops the droid from keeping its walking animation.
                    if (trooperTarget != -1 && !mainGame.trooperList[trooperTarget].alive)
                    {
                        droidAction = DroidAction.still;
                        trooperTarget = -1;
                    }
                }
            }
            else
            {
                // The death atlas is a 3x10 grid with 29 frames used. Shot.Update resets
                // currentFrame to 0 when the droid dies, so the animation starts from the
                // beginning.
                droidAction = DroidAction.dead;
                droidImage = mainGame.Content.Load<Texture2D>("DroidDeathAtlas");
                rows = 3;
                columns = 10;
                totalFrames = 29;
            }

            //Yes. I shall be rewriting what I wrote in the trooper class for the movement of the droids
            if (droidAction == DroidAction.moving)
            {
                // The walk animation advances one frame every 2 updates, so its 20 frames take 40
                // updates per loop.
                timetoWait--;
                if (timetoWait <= 0)
                {
                    timetoWait = 2;
                    currentFrame++;
                }
            }
            else
            {
                // A dead droid stops at frame 28 (totalFrames - 1) and holds it, because the wrap
                // to 0 below only applies while alive.
                if (alive || (!alive && currentFrame < totalFrames - 1))
                    currentFrame++;
            }
            //For climax animations, once the action is complete for the droid, then they will be essentially just standing, there for a while after
            //This will send them back into standing
            if (currentFrame >= totalFrames && alive)
                currentFrame = 0;
            // Atlases are swapped only when the action changes, which keeps currentFrame from
            // being reset every frame. The dead atlas is handled above instead of here.
            if (oldDroidAction != droidAction)
            {
                if (droidAction == DroidAction.moving)
                {
                    //Real change the texture
                    droidImage = mainGame.Content.Load<Texture2D>("DroidWalkingAtlas");
                    rows = 3;
                    columns = 10;
                    totalFrames = 20;
                    currentFrame = 0;
                }
                else if (droidAction == DroidAction.still)
                {
                    droidImage = mainGame.Content.Load<Texture2D>("DroidStillAtlas");
                    rows = 1;
                    columns = 1;
                    totalFrames = 1;
                    currentFrame = 0;
                }
            }
            // Shots keep updating even after the droid dies, so bolts already in flight still
            // land.
            for (int i = 0; i < listofShots.Count(); i++)
            {
                listofShots[i].Update(gameTime);
                if (listofShots[i].done == true)
                {
                    listofShots.Remove(listofShots[i]);
                    i--;
                }
            }

            // This must be stored after the comparison above, or the texture change would never be
            // detected.
            oldDroidAction = droidAction;

        }
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            //Another sprite animation set, just need the correct positioning for the droid

            int width = droidImage.Width / columns;
            int height = droidImage.Height / rows;
            // currentFrame maps to a cell of the atlas. For example, frame 13 with 10 columns
            // gives row 1, column 3.
            int row = currentFrame / columns;
            int column = currentFrame % columns;

            Vector2 droidDrawOrigin = new Vector2(191, 164);
            Rectangle sourceRectangle = new Rectangle(width * column, height * row, width, height);
            // The atlas cell is drawn 40 px smaller in each direction than its source size.
            Rectangle drawLocation = new Rectangle((int)droidLocation[0], (int)droidLocation[1], width - 40, height - 40);
            spriteBatch.Begin();
            // The rotation is reduced by about a quarter turn (1.57 rad) relative to
            // droidRotation.
            spriteBatch.Draw(droidImage, drawLocation, sourceRectangle, Color.White, droidRotation - 1.57F, droidDrawOrigin, SpriteEffects.None, 1);
            spriteBatch.End();
        }
    }

    public class Shot
    {
        Game1 mainGame;
        WhoIsShooting whoIsShooting;
        public Rectangle shotRectangle;
        bool standing;
        Texture2D shotImage;
        bool player;
        public bool done = false;
        //Shot class is used for firing projectiles of all types

        float[] velocity = new float[2];
        public float[] shotLocation = new float[2];
        float shotRotation;
        public Shot(Game1 game, WhoIsShooting who, float xLocation, float yLocation, float rotation, bool stature, bool Player)
        {
            player = Player;
            standing = stature;
            mainGame = game;
            whoIsShooting = who;
            //Firstly the shot will spawn at the location of the trooper or droid, albeit has an additional push in the direction it is facing
            //-- Think of a shotVelocity vector and a shot location vector. shotLocation + shotVelocity * Distance = new shotLocation
            //This then allows for variable velocities and not just transform in one place the various amounts from the velocities Matrix.Rotate() function
            Vector2 shotLocationVector = new Vector2(xLocation, yLocation) + Vector2.Transform(new Vector2(0, 130), Matrix.CreateRotationZ(rotation + 1.63F));
            // The int casts drop the fractional part of the spawn point.
            shotLocation[0] = (int)shotLocationVector.X;
            shotLocation[1] = (int)shotLocationVector.Y;
            shotRotation = rotation;
            //Astonishingly enough, we have to play the shot sound here, otherwise, the trooper gun sound would have to be within the trooper
            //class.
            mainGame.soundEffects[0].Play();
            shotImage = mainGame.Content.Load<Texture2D>("TrooperBolt");
        }
        public void PlacetoGo(float rotation, int mouseX, int mouseY)
        {
            shotRotation = rotation;
            if (whoIsShooting == WhoIsShooting.cloneTrooper)
            {

                //I just wanted to add some randomness to the velocities of the cloneTrooper's shots, playing with Random was just warming up to this whole process
                Random spread = new Random();
                // The spread is in radians from 0 to 0.3. 0.15 has two of the six outcomes, so it
                // comes up twice as often as each other value.
                int randomSpread = spread.Next(6);
                float spreadValue = 0;
                int randomLeftorRight = spread.Next(2);
                //Unfortunately, I couldn't figure out how to generate random numbers between (-1 and 1), or other values with decimals and negatives
                //So if the random values comes out to be 0,1, then its going to randomly choose to either go to the left or right of the mouse cursor.
                if (randomSpread == 0)
                    spreadValue = 0.1f;
                else if (randomSpread == 1)
                    spreadValue = 0.2f;
                else if (randomSpread == 2)
                    spreadValue = 0.3f;
                else if (randomSpread == 3 || randomSpread == 4)
                    spreadValue = 0.15f;
                else if (randomSpread == 5)
                    spreadValue = 0;


                if (randomLeftorRight == 0)
                    shotRotation += spreadValue;
                else
                    shotRotation -= spreadValue;
            }
            // Velocity is 14 px per frame, negated to use the same angle convention as the droid
            // movement. This means the rotation must point from the target back to the shooter.
            velocity[0] = -(float)(14 * Math.Cos(shotRotation));
            velocity[1] = -(float)(14 * Math.Sin(shotRotation));
        }
        public void Update(GameTime gameTime)
        {
            //Just a basic update for the frames per second.
            shotLocation[0] += velocity[0];
            shotLocation[1] += velocity[1];
            // The bolt's hit box is a single pixel at its location.
            shotRectangle = new Rectangle((int)shotLocation[0], (int)shotLocation[1], 1, 1);
            if (whoIsShooting == WhoIsShooting.cloneTrooper)
            {
                shotImage = mainGame.Content.Load<Texture2D>("TrooperBolt");
            }
            else if (whoIsShooting == WhoIsShooting.spiderDroid)
            {
                shotImage = mainGame.Content.Load<Texture2D>("TrooperBolt");
            }
            for (int i = 0; i < mainGame.terrain[0].wallRectangles.Count(); i++)
            {
                if (shotRectangle.Intersects(mainGame.terrain[0].wallRectangles[i]))
                {
                    // Solid walls always stop a shot. Cover stops it only when the shooter is not
                    // standing.
                    if (!(mainGame.terrain[0].wallTypes[i] == WallType.cover && standing))
                        this.done = true;
                }
            }
            
            if (whoIsShooting == WhoIsShooting.cloneTrooper)
            {
                //This shot might hit the droid
                foreach (Droid droid in mainGame.droidList)
                {
                    if (this.shotRectangle.Intersects(droid.droidRectangle) && droid.alive)
                    {
                        this.done = true;
                        // With 15 health, a droid takes 75 ordinary trooper hits or 25 hits from
                        // the player.
                        float damage = 0.2f;
                        if (player)
                        {
                            damage = 0.6f;
                        }
                        droid.health -= damage;
                        if (droid.health <= 0)
                        {
                            droid.alive = false;
                            // Resetting the frame makes the death animation start from its first
                            // cell.
                            droid.currentFrame = 0;
                        }
                        // One bolt damages at most one droid.
                        break;
                    }
                }
            }
            if (whoIsShooting == WhoIsShooting.spiderDroid)
            {
                foreach (Trooper trooper in mainGame.trooperList)
                {
                    if (shotRectangle.Intersects(trooper.trooperRectangle) && trooper.alive)
                    {
                        // A droid bolt only kills a trooper in the same stance it was fired at.
                        // Otherwise it keeps flying.
                        if (standing == trooper.standing)
                        {
                            this.done = true;
                            trooper.alive = false;
                            trooper.currentFrame = 0;
                            break;
                        }
                    }
                }
            }
        }
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            spriteBatch.Begin();
            Color shotColor = Color.White;
            if (whoIsShooting == WhoIsShooting.spiderDroid)
                shotColor = Color.Red;
            // The bolt is drawn at one twelfth of its texture size, rotated about the texture's
            // centre.
            spriteBatch.Draw(shotImage, new Rectangle((int)shotLocation[0], (int)shotLocation[1],
                shotImage.Width /12, shotImage.Height/12), new Rectangle(0, 0, shotImage.Width, shotImage.Height), shotColor,
                shotRotation, new Vector2(shotImage.Width / 2, shotImage.Height / 2), SpriteEffects.None, 1);
            spriteBatch.End();
        }
    }

    public class DroidManager
    {
        Game1 mainGame;
        public List<DroidAssignment> droidsAssignment = new List<DroidAssignment>();
        public DroidManager(Game1 game)
        {
            mainGame = game;
            // One assignment is created for each droid present when the manager is built, so
            // droidList must already be filled at that point.
            for (int i = 0; i < mainGame.droidList.Count(); i++)
            {
                droidsAssignment.Add(DroidAssignment.search);
            }
        }
        public void Update(GameTime gameTime)
        {
            for (int i = 0; i < mainGame.droidList.Count(); i++)
            {
                //This checks if a particular droid has been targeted for more than 5 seconds straight, indication of lag, 
                //Puts that particular trooper in the banned list.
                if (mainGame.droidList[i].targetedFor > 5 * 60)
                {
                    mainGame.droidList[i].bannedFrom.Add(mainGame.droidList[i].trooperTarget);
                    mainGame.droidList[i].beenSince.Add(0);
                    mainGame.droidList[i].targetedFor = 0;
                }
                //First we assess how many troopers are left alive.
                //We remove them from the banned list if they have been in the banned list for too long,
                //or if only one trooper is left alive.
                //This causes unpredictability, the droids react differently based on how long the 
                //trooper they are targeting has been alive.
                int howManyTroopersLeftLIVE = 0;
                //First find out how many troopers are left alive.
                for (int j = 0; j < mainGame.trooperList.Count(); j++)
                {
                    if (mainGame.trooperList[j].alive)
                        howManyTroopersLeftLIVE++;
                }
                for (int j = 0; j < mainGame.droidList[i].beenSince.Count(); j++)
                {
                    // An entry is lifted after 150 frames, or as soon as at most one trooper is
                    // alive, so a droid is never locked out of the last survivor.
                    if (mainGame.droidList[i].beenSince[j] > 150 || howManyTroopersLeftLIVE <= 1)
                    {
                        // beenSince and bannedFrom are removed at the same index, so both lists
                        // must be kept the same length and order.
                        mainGame.droidList[i].beenSince.RemoveAt(j);
                        mainGame.droidList[i].bannedFrom.RemoveAt(j);
                        j--;
                    }
                }
            }
        }
    }
}

enum Action
{
    standing,
    walking,
    running,
    dead
}
enum DroidAction
{
    still,
    moving,
    standing,
    dead
}
public enum DroidAssignment
{
    guard, search, destroy
}
public enum TrooperAssignment
{
    cover, search, target, still
}
public enum WallType
{
    solid, cover
}
public enum WhoIsShooting
{
    cloneTrooper, spiderDroid
}
