/*
 * Sets up and runs one level of the game. Initialize builds the terrain, a player-controlled
 * trooper, AI troopers grouped around it, droids further up the map and one manager each for
 * troopers and droids. Each Update first lets the managers decide, then updates every trooper and
 * droid. It then shifts every non-player trooper, waypoint, droid and shot by playerMovement, so
 * the player stays in place while the world scrolls. Pressing R sets a flag, and the next Update
 * clears all lists and calls Initialize again. Draw layers sprites from floor to walls so live
 * units appear over corpses and cover.
 */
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
    /// <summary>
    /// Game class that owns all shared level state; troopers, droids and managers read and change
    /// its public fields directly.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        /// <summary>
        /// Refreshed at the top of each Update; other objects read it as the current frame's input.
        /// </summary>
        public KeyboardState keyboardState;
        public MouseState mouseState;
        public int screenWidth, screenHeight;

        /// <summary>
        /// Each trooper is built with its position in this list as its index, and TrooperManager
        /// indexes its own lists the same way, so entries must not be reordered or removed during a
        /// level.
        /// </summary>
        public List<Trooper> trooperList = new List<Trooper>();
        public List<Droid> droidList = new List<Droid>();
        public List<Terrain> terrain = new List<Terrain>();
        /// <summary>
        /// Kept as lists so a restart can clear them, but only element 0 is ever updated.
        /// </summary>
        public List<TrooperManager> trooperManager = new List<TrooperManager>();
        public List<DroidManager> droidManager = new List<DroidManager>();

        /// <summary>
        /// Only slot 0 is used, filled in Initialize.
        /// </summary>
        public SoundEffect[] soundEffects = new SoundEffect[1];

        /// <summary>
        /// Per-frame scroll offset, X in slot 0 and Y in slot 1, added in Update to every object
        /// except the player trooper.
        /// </summary>
        public float[] playerMovement = new float [2];
        bool restart = false, firstTime=true;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            graphics.PreferredBackBufferWidth = 1600;
            graphics.PreferredBackBufferHeight = 900;
            // The level starts fullscreen. Initialize reads IsFullScreen to choose the terrain
            // offset and the troopers' start position, so this has to be set before Initialize
            // runs.
            graphics.IsFullScreen = true;
            // Applies the size and fullscreen settings right away, before Initialize reads them.
            graphics.ApplyChanges();
            // With a fixed time step, Update runs at a steady rate, 60 times a second by default,
            // so per-frame counters track real time.
            IsFixedTimeStep = true;
            IsMouseVisible = true;
        }

        protected override void Initialize()
        {
            soundEffects[0] = Content.Load<SoundEffect>("TrooperShot");
            // The Trooper constructor puts the player at the screen centre, so the size is set first.
            screenWidth = graphics.PreferredBackBufferWidth;
            screenHeight = graphics.PreferredBackBufferHeight;

            int startX = 0, startY = 0;
            // The terrain offset and the start position given to each Trooper, the screen centre,
            // follow the display mode at the moment Initialize runs. That includes a restart after
            // pressing O or P.
            if (graphics.IsFullScreen)
            {
                terrain.Add(new Terrain(this, -420, -2360));
                startX = 800;
                startY = 450;
            }
            else
            {
                terrain.Add(new Terrain(this, -820, -2463));
                startX = 400;
                startY = 350;
            }

            // Count() is read before Add, so the index passed equals the new trooper's list
            // position; the player is always index 0.
            trooperList.Add(new Trooper(this, true, trooperList.Count(), startX, startY)); // makes the player trooper
            //creates the AI controlled troopers
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            // Each AI trooper is nudged from its constructed spot by 100 on one or both axes. This
            // one moves 100 down, since screen Y grows downward.
            trooperList[trooperList.Count() - 1].trooperLocation[1] += 100;
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[1] -= 100;
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[0] += 100;
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[0] -= 100;

            // From here on, troopers are placed on the diagonals, 100 off on both axes.
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[0] += 100; trooperList[trooperList.Count() - 1].trooperLocation[1] += 100;
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[0] -= 100; trooperList[trooperList.Count() - 1].trooperLocation[1] -= 100;
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[0] -= 100; trooperList[trooperList.Count() - 1].trooperLocation[1] += 100;
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[0] += 100; trooperList[trooperList.Count() - 1].trooperLocation[1] -= 100;
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[0] -= 100; trooperList[trooperList.Count() - 1].trooperLocation[1] -= 100;
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[0] -= 100; trooperList[trooperList.Count() - 1].trooperLocation[1] += 100;
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[0] += 100; trooperList[trooperList.Count() - 1].trooperLocation[1] -= 100;
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[0] -= 100; trooperList[trooperList.Count() - 1].trooperLocation[1] -= 100;
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[0] -= 100; trooperList[trooperList.Count() - 1].trooperLocation[1] += 100;
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[0] += 100; trooperList[trooperList.Count() - 1].trooperLocation[1] -= 100;

            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[0] -= 100; trooperList[trooperList.Count() - 1].trooperLocation[1] -= 100;
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[0] -= 100; trooperList[trooperList.Count() - 1].trooperLocation[1] += 100;
            trooperList.Add(new Trooper(this, false, trooperList.Count(), startX, startY));
            trooperList[trooperList.Count() - 1].trooperLocation[0] += 100; trooperList[trooperList.Count() - 1].trooperLocation[1] -= 100;

            //sets up the initial droids
            droidList.Add(new Droid(this, -500, -3000, droidList.Count()));
            // Droids start at negative Y, above the starting screen, spread symmetrically in X.
            droidList.Add(new Droid(this, 500, -3000, droidList.Count()));
            droidList.Add(new Droid(this, -1000, -5000, droidList.Count()));
            droidList.Add(new Droid(this, 1000, -5000, droidList.Count()));
            droidList.Add(new Droid(this, -1500, -5000, droidList.Count()));
            droidList.Add(new Droid(this, 1500, -5000, droidList.Count()));
            droidList.Add(new Droid(this, -2000, -5000, droidList.Count()));
            droidList.Add(new Droid(this, 2000, -5000, droidList.Count()));

            // The managers are built last. TrooperManager sizes its per-trooper lists from
            // trooperList.Count() in its constructor, so all troopers must exist by then.
            trooperManager.Add(new TrooperManager(this)); //manages the AI soldiers
            droidManager.Add(new DroidManager(this));

            // base.Initialize also calls LoadContent, which is why LoadContent guards against an
            // existing SpriteBatch.
            base.Initialize();
        }

        protected override void LoadContent()
        {
            // A restart runs base.Initialize, and so this, again: the old batch is released first.
            if (spriteBatch != null) spriteBatch.Dispose();
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {
            // keyboardState here still holds the state read on the previous frame, because it is
            // refreshed on the next line.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || keyboardState.IsKeyDown(Keys.Escape)) Exit();

            keyboardState = Keyboard.GetState();
            mouseState = Mouse.GetState();

            // A restart requested on the previous frame is handled before anything else runs.
            // Clearing the lists first keeps Initialize from appending a second set of objects.
            if (restart)
            {
                trooperList.Clear();
                droidList.Clear();
                terrain.Clear();
                trooperManager.Clear();
                droidManager.Clear();
                Initialize();
                restart=false;
            }

            // These checks run every frame the key is held, so ApplyChanges repeats while it is
            // down. The new size only changes level layout after the next restart.
            if (keyboardState.IsKeyDown(Keys.O)) //makes the screen smaller
            {
                graphics.PreferredBackBufferWidth = 800;
                graphics.PreferredBackBufferHeight = 700;
                graphics.IsFullScreen = false;
                graphics.ApplyChanges();
            }
            if (keyboardState.IsKeyDown(Keys.P))//makes the screen bigger
            {
                graphics.PreferredBackBufferWidth = 1600;
                graphics.PreferredBackBufferHeight = 900;
                graphics.IsFullScreen = true;
                graphics.ApplyChanges();
            }
            // Copied every frame so code that reads the screen size sees any mode change made just
            // above.
            screenWidth = graphics.PreferredBackBufferWidth;
            screenHeight = graphics.PreferredBackBufferHeight;

            terrain[0].Update(gameTime);
            // Managers run before the individual troopers so each trooper acts on this frame's
            // assignment.
            trooperManager[0].Update(gameTime); //updates the manager of the AI troopers so they can make decisions on what to do that frame
            droidManager[0].Update(gameTime);

            foreach (Trooper TROOPER in trooperList)
            {
                TROOPER.Update(gameTime);
                if (!TROOPER.playerControlled)
                {
                    // The shift is added after the trooper's own Update, so AI movement and
                    // scrolling combine.
                    TROOPER.trooperLocation[0] += playerMovement[0];
                    TROOPER.trooperLocation[1] += playerMovement[1];
                    for (int i = 0; i < TROOPER.wayPoints.Count(); i++)
                    {
                        TROOPER.wayPoints[i].X += playerMovement[0];
                        TROOPER.wayPoints[i].Y += playerMovement[1];
                    }
                }
                else
                {
                    // A dead player stops the scrolling. The player is at index 0, so zeroing here
                    // happens before any other object is shifted this frame.
                    if (TROOPER.playerControlled && !TROOPER.alive)
                    {
                        playerMovement[0] = 0;
                        playerMovement[1] = 0;
                    }
                }

                // Shots of every trooper, the player's included, are shifted.
                foreach (Shot SHOT in TROOPER.listofShots)
                {
                    SHOT.shotLocation[0] += playerMovement[0];
                    SHOT.shotLocation[1] += playerMovement[1];
                }
            }

            foreach(Droid DROID in droidList)
            {
                DROID.Update(gameTime);
                DROID.droidLocation[0] += playerMovement[0];
                DROID.droidLocation[1] += playerMovement[1];

                foreach (Shot SHOT in DROID.listofShots)
                {
                    SHOT.shotLocation[0] += playerMovement[0];
                    SHOT.shotLocation[1] += playerMovement[1];
                }
            }

            // Only sets the flag; the rebuild waits until the start of the next Update.
            if (keyboardState.IsKeyDown(Keys.R)) restart = true;
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            // Back to front: floor, dead AI troopers, dead player, cover, dead droids, live AI
            // troopers, live droids, live player, droid shots, then walls on top of everything.
            terrain[0].DrawFloor(spriteBatch, gameTime);
            foreach (Trooper TROOPER in trooperList) if (!TROOPER.playerControlled && !TROOPER.alive) TROOPER.Draw(spriteBatch, gameTime);
            foreach (Trooper TROOPER in trooperList) if (TROOPER.playerControlled && !TROOPER.alive) TROOPER.Draw(spriteBatch, gameTime);
            terrain[0].DrawCover(spriteBatch, gameTime);
            foreach (Droid DROID in droidList) if (!DROID.alive) DROID.Draw(spriteBatch, gameTime);
            foreach (Trooper TROOPER in trooperList) if (!TROOPER.playerControlled && TROOPER.alive) TROOPER.Draw(spriteBatch, gameTime);
            foreach (Droid DROID in droidList) if (DROID.alive) DROID.Draw(spriteBatch, gameTime);
            foreach (Trooper TROOPER in trooperList) if (TROOPER.playerControlled && TROOPER.alive) TROOPER.Draw(spriteBatch, gameTime);
            foreach (Droid DROID in droidList) foreach (Shot SHOT in DROID.listofShots) SHOT.Draw(spriteBatch, gameTime);

            terrain[0].DrawWalls(spriteBatch, gameTime);

            base.Draw(gameTime);
        }
    }
}
