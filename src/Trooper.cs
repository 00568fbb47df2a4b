/*
 * Drives one clone trooper per instance: each Update reads input or the trooper manager's
 * assignment, moves or turns the trooper, updates its stance, picks the sprite atlas and frame
 * count for the current action, and advances its shots, and Draw then cuts the current frame out
 * of that atlas. A player-controlled trooper does not move itself on screen; it stays at the
 * screen centre and writes its intended motion into Game1's shared playerMovement array. AI
 * troopers move their own location toward a cover wall, wander when searching, or stand still, and
 * fire at a chosen droid from cover. When the player's trooper finishes dying, control passes to a
 * random living trooper, and a dead AI trooper frees its cover slot in the manager.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Final_Saber
{
    /// <summary>
    /// Holds one trooper's position, facing, stance, animation state and shots; Update must run
    /// before Draw in a frame because Draw only reads the atlas, frame and proximity flag that
    /// Update left.
    /// </summary>
    public class Trooper
    {
        Game1 mainGame;
        public Texture2D trooperImage;
        public Rectangle trooperRectangle;
        private Color trooperColor;
        /// <summary>
        /// Centre of the trooper in screen pixels; for the player trooper it is pinned to the
        /// screen centre at the end of every living Update.
        /// </summary>
        public float[] trooperLocation = {400, 350};
        /// <summary>
        /// Facing angle in radians. AI movement subtracts its cosine and sine, player movement adds
        /// them into playerMovement, and Draw subtracts 1.57, so the default of 1.57 draws the
        /// sprite unrotated.
        /// </summary>
        public float trooperRotation = 1.57f;
        /// <summary>
        /// Grid of the current atlas; Draw divides the texture size by these to get the size of one
        /// frame.
        /// </summary>
        public int rows, columns;
        /// <summary>
        /// currentFrame counts cells row by row, left to right; totalFrames is the number of used
        /// cells, which can be fewer than rows times columns (the walk atlas uses 60 of its 70).
        /// </summary>
        public int currentFrame, totalFrames;
        /// <summary>
        /// Cooldown in updates until the next shot, set to 20 after each shot.
        /// </summary>
        private int timeforNextShot;
        private int timeSinceDrawn = 0;
        /// <summary>
        /// Two-update counter that is reset to 2 whenever it reaches 0, so the death animation
        /// advances only on every second update.
        /// </summary>
        private int timetoWait = 2;
        /// <summary>
        /// Updates left before a searching trooper turns again; reset to 120 after each turn.
        /// </summary>
        private int timeforRotation = 120;
        /// <summary>
        /// timeStanding counts updates spent at the cover point; a crouched AI trooper stands up
        /// once it reaches standingLimit, which is rolled between 90 and 119 when a crouch begins.
        /// Starting at 0, the limit is met at once until the first crouch.
        /// </summary>
        private int timeStanding = 0;
        private int standingLimit = 0;
        public int timeCovered = 0;
        private int instanceNumber;
        /// <summary>
        /// Index into Game1's droidList of the droid this trooper aims at, or -1 for none; it is
        /// cleared when that droid dies.
        /// </summary>
        public int droidTarget = -1;
        public bool playerControlled;
        public bool alive = true;
        /// <summary>
        /// standing is the wanted stance and oldStanding the stance last reached; while they differ
        /// the stature-change atlas plays, forwards for crouching down and backwards for standing
        /// up.
        /// </summary>
        public bool standing = true;
        private bool oldStanding = true;
        private bool startShooting = true;
        /// <summary>
        /// Set each update for the player when any AI trooper is within 100 pixels; Draw tints the
        /// sprite grey while it is true.
        /// </summary>
        private bool troopersClose = false;

        private bool drawn = false;
        /// <summary>
        /// oldAction keeps the action from before this update's decisions, so a change of action
        /// can restart the new atlas at frame 0.
        /// </summary>
        private Action trooperAction = Action.walking;
        private Action oldAction = Action.walking;
        /// <summary>
        /// Perpendicular step written by FindSideways and read for strafing.
        /// </summary>
        private float[] sidewaysVelocity = new float[2];
        public List<Shot> listofShots = new List<Shot>();
        /// <summary>
        /// Points an AI trooper runs through in order; the first is removed once the trooper is
        /// within 50 pixels of it.
        /// </summary>
        public List<FloatVector> wayPoints = new List<FloatVector>();

        /// <summary>
        /// Starts with the walk atlas. A player-controlled trooper is moved to the screen centre
        /// whatever location was passed, since the player view keeps it there.
        /// </summary>
        public Trooper(Game1 game, bool PlayerControlled, int instance, float xLocation, float yLocation)
        {
            trooperLocation[0] = xLocation;
            trooperLocation[1] = yLocation;
            playerControlled = PlayerControlled;
            mainGame = game;
            instanceNumber = instance;
            trooperImage = mainGame.Content.Load<Texture2D>("TrooperWalkAtlas");
            rows = 5;
            columns = 14;
            currentFrame = 0;
            totalFrames = 60;
            if (playerControlled)
            {
                if (trooperLocation[0] != mainGame.screenWidth/2 || trooperLocation[1] != mainGame.screenHeight/2)
                {
                    trooperLocation[0] = mainGame.screenWidth/2;
                    trooperLocation[1] = mainGame.screenHeight/2;
                }
            }
        }

        /// <summary>
        /// Runs one tick: advances the animation frame, checks proximity, then handles input, AI or
        /// death, and finally updates and prunes this trooper's shots. Game1's keyboard and mouse
        /// states, trooperList, droidList, terrain[0] and trooperManager[0] must all be set before
        /// it is called.
        /// </summary>
        public void Update(GameTime gameTime)
        {

            drawn = false;
            timetoWait--;
            // Frames advance while alive; once dead they advance only up to the last frame, so the
            // death pose holds. The inner test skips every other tick during death: timetoWait
            // goes from 2 to 1 (skip), then to 0 (advance, reset to 2).
            if (alive || !alive && currentFrame < totalFrames - 1)
            {
                if (!(timetoWait > 0 && trooperAction == Action.dead))
                {
                    // When standing up from a crouch the stature-change atlas plays backwards, so
                    // the frame counts down instead of up.
                    if (standing && !oldStanding)
                    {
                        currentFrame--;
                    }
                    else
                    {
                        currentFrame++;
                    }
                }
            }
            // Any action other than standing marks the last reached stance as upright.
            if (trooperAction != Action.standing)
            {
                oldStanding = true;
            }
            if (timetoWait <= 0)
            {
                timetoWait = 2;
            }

            // Only the player trooper looks for nearby AI troopers; it skips itself because it is
            // player controlled, and stops at the first one closer than 100 pixels.
            if (playerControlled)
            {
                troopersClose = false;
                Vector2 trooperVector = new Vector2(trooperLocation[0], trooperLocation[1]);
                foreach (Trooper trooper in mainGame.trooperList)
                {
                    Vector2 mateVector = new Vector2(trooper.trooperLocation[0], trooper.trooperLocation[1]);
                    float mateDistance = Vector2.Distance(trooperVector, mateVector);
                    if (mateDistance < 100 && !trooper.playerControlled) 
                    {
                        troopersClose = true;
                        break;
                    }
                }
            }
            else troopersClose = false;


            if (alive)
            {
                oldAction = trooperAction;
                // 100 by 100 box centred on the trooper, used for wall collision.
                trooperRectangle = new Rectangle((int)trooperLocation[0] - 50, (int)trooperLocation[1] - 50, 100, 100);

                // Loops the current animation back to its first frame.
                if (currentFrame == totalFrames)
                    currentFrame = 0;

                if (playerControlled) //player movement
                {
                    // Angle from the mouse toward the screen centre, where the player is drawn; W
                    // then moves along this angle and S against it.
                    float xDistance = mainGame.screenWidth / 2 - mainGame.mouseState.X;
                    float yDistance = mainGame.screenHeight / 2 - mainGame.mouseState.Y;
                    trooperRotation = (float)Math.Atan2(yDistance, xDistance);
                    // playerMovement is rebuilt from zero each update, so releasing a key stops
                    // motion at once.
                    mainGame.playerMovement[0] = 0;
                    mainGame.playerMovement[1] = 0;

                    if (mainGame.keyboardState.IsKeyDown(Keys.W) ||
                        mainGame.keyboardState.IsKeyDown(Keys.S))
                    {
                        // The base step is 2 pixels per update, doubled to 4 with LeftShift, which
                        // also switches to the run animation. If W and S are both down, W wins.
                        int modifier = 1;
                        if (mainGame.keyboardState.IsKeyDown(Keys.LeftShift))
                        {
                            trooperAction = Action.running;
                            modifier = 2;
                        }
                        else
                            trooperAction = Action.walking;
                        if (mainGame.keyboardState.IsKeyDown(Keys.W)) // move forward
                        {
                            mainGame.playerMovement[0] += (float)(2 * Math.Cos(trooperRotation))*modifier;
                            mainGame.playerMovement[1] += (float)(2 * Math.Sin(trooperRotation)) * modifier;
                        }
                        else
                        {
                            mainGame.playerMovement[0] += -(float)(2 * Math.Cos(trooperRotation))*modifier;
                            mainGame.playerMovement[1] += -(float)(2 * Math.Sin(trooperRotation)) * modifier;
                        }

                    }
                    if (mainGame.keyboardState.IsKeyDown(Keys.A) ||
                        mainGame.keyboardState.IsKeyDown(Keys.D))
                    {
                        int modifier = 1;
                        if (mainGame.keyboardState.IsKeyDown(Keys.LeftShift))
                        {
                            trooperAction = Action.running;
                            modifier = 2;
                        }
                        else
                            trooperAction = Action.walking;
                        // The centres passed are whole numbers, so FindSideways yields exactly the
                        // rotated step of length 2. With W and A together the steps add, e.g. 2
                        // forward plus 2 sideways gives a diagonal of about 2.83 pixels.
                        FindSideways(mainGame.screenWidth / 2, mainGame.screenHeight / 2, trooperRotation);
                        if (mainGame.keyboardState.IsKeyDown(Keys.A))
                        {
                            mainGame.playerMovement[0] += -sidewaysVelocity[0] * modifier;
                            mainGame.playerMovement[1] += -sidewaysVelocity[1] * modifier;
                        }
                        else
                        {
                            mainGame.playerMovement[0] += sidewaysVelocity[0] * modifier;
                            mainGame.playerMovement[1] += sidewaysVelocity[1] * modifier;
                        }

                    }
                    // Only when none of the four keys is down does the trooper count as standing;
                    // holding any movement key keeps the walk or run action.
                    if (mainGame.keyboardState.IsKeyUp(Keys.W) &&
                        mainGame.keyboardState.IsKeyUp(Keys.S) &&
                        mainGame.keyboardState.IsKeyUp(Keys.A) &&
                        mainGame.keyboardState.IsKeyUp(Keys.D))
                    {
                        trooperAction = Action.standing;
                        mainGame.playerMovement[0] = 0;
                        mainGame.playerMovement[1] = 0;
                    }

                    // Crouching needs the trooper to be still with LeftControl held. Otherwise,
                    // once the crouch has been reached (oldStanding false) and the frame is 0, the
                    // frame jumps to 15, the last of the 16 stature-change frames, so standing up
                    // plays backwards from there.
                    if (trooperAction == Action.standing && mainGame.keyboardState.IsKeyDown(Keys.LeftControl))
                        standing = false;
                    else if (!oldStanding && currentFrame == 0)
                    {
                        standing = true;
                        currentFrame = 15;
                    }

                    if (timeforNextShot > 0) // we are waiting to shoot
                    {
                        timeforNextShot--;
                    }

                    // Firing needs the upright stance; the shot starts at the screen centre, where
                    // the player is drawn, and is aimed with the mouse position.
                    if (mainGame.mouseState.LeftButton == ButtonState.Pressed && standing)
                    {
                        if (timeforNextShot <= 0)
                        {
                            timeforNextShot = 20; // 1/3 of a second will have to pass before next shot
                            listofShots.Add(new Shot(mainGame, WhoIsShooting.cloneTrooper, mainGame.screenWidth / 2, mainGame.screenHeight / 2, trooperRotation, standing, true));
                            listofShots[listofShots.Count() - 1].PlacetoGo(trooperRotation, mainGame.mouseState.X, mainGame.mouseState.Y);
                            // A shot marks the reached stance as upright, ending any pending
                            // transition.
                            if (!oldStanding)
                                oldStanding = true;
                        }
                    }

                    // Wall collision only cancels movement components and never pushes the trooper
                    // out. For each wall overlapping the box: with the centre inside the wall's
                    // horizontal span and above its bottom edge, negative vertical movement is
                    // zeroed; otherwise, if below its top edge, positive vertical movement is. The
                    // horizontal axis works the same way using the wall's vertical span. Only the
                    // walls of terrain[0] are checked.
                    foreach (Rectangle square in mainGame.terrain[0].wallRectangles)
                    {
                        if (trooperRectangle.Intersects(square))
                        {
                            if ((int)trooperLocation[1] < square.Bottom && (int)trooperLocation[0] < square.Right &&
                                (int)trooperLocation[0] > square.Left)
                            {
                                if (mainGame.playerMovement[1] < 0)
                                    mainGame.playerMovement[1] = 0;
                            }
                            else if ((int)trooperLocation[1] > square.Top && (int)trooperLocation[0] < square.Right &&
                                (int)trooperLocation[0] > square.Left)
                            {
                                if (mainGame.playerMovement[1] > 0)
                                    mainGame.playerMovement[1] = 0;
                            }
                            if ((int)trooperLocation[0] < square.Right && (int)trooperLocation[1] > square.Top &&
                                (int)trooperLocation[1] < square.Bottom)
                            {
                                if (mainGame.playerMovement[0] < 0)
                                    mainGame.playerMovement[0] = 0;
                            }
                            else if ((int)trooperLocation[0] > square.Left && (int)trooperLocation[1] > square.Top &&
                                (int)trooperLocation[1] < square.Bottom)
                            {
                                if (mainGame.playerMovement[0] > 0)
                                    mainGame.playerMovement[0] = 0;
                            }
                        }
                    }
                }
                else //AI movement
                {
                    
                    // instanceNumber indexes the manager's assignment and coverWall arrays.
                    // coverWall holds an index into the first terrain's wall list.
                    if (mainGame.trooperManager[0].troopersAssignment[instanceNumber] == TrooperAssignment.cover) //if the assignment is cover
                    {
                        // The cover point is the middle of the wall's bottom edge; e.g. a wall at
                        // X 200, width 100, Y 300, height 40 gives (250, 340).
                        float coverX = mainGame.terrain[0].wallRectangles[mainGame.trooperManager[0].coverWall[instanceNumber]].X + mainGame.terrain[0].wallRectangles[mainGame.trooperManager[0].coverWall[instanceNumber]].Width / 2;
                        float coverY = mainGame.terrain[0].wallRectangles[mainGame.trooperManager[0].coverWall[instanceNumber]].Y + mainGame.terrain[0].wallRectangles[mainGame.trooperManager[0].coverWall[instanceNumber]].Height;

                        float xWayPoint = 0, yWayPoint = 0;

                        Vector2 trooperVector = new Vector2(trooperLocation[0], trooperLocation[1]);
                        Vector2 coverVector = new Vector2(coverX, coverY);

                        float coverDistance = Vector2.Distance(coverVector, trooperVector);

                        // The trooper counts as in cover within 50 pixels of that point.
                        if (coverDistance >= 50) //if the trooper isn't positiionned correctly
                        {
                            timeCovered = 0;
                            // With no waypoints the cover point itself becomes the waypoint; on
                            // that update the trooper still moves along its old facing and turns
                            // toward it only from the next update.
                            if (wayPoints.Count() <= 0)
                            {
                                wayPoints.Add(new FloatVector(coverX, coverY));
                            }
                            else
                            {
                                if (wayPoints.Count() > 0) // there is still way points to go through
                                {
                                    // The angle points from the waypoint to the trooper, so the
                                    // subtraction below moves the trooper toward the waypoint.
                                    xWayPoint = trooperLocation[0] - wayPoints[0].X;
                                    yWayPoint = trooperLocation[1] - wayPoints[0].Y;
                                    trooperRotation = (float)Math.Atan2(yWayPoint, xWayPoint);
                                }
                            }

                            trooperAction = Action.running;
                            // The step length is 2 times 1.8, i.e. 3.6 pixels per update.
                            trooperLocation[0] -= (float)(2 * Math.Cos(trooperRotation)) * 1.8f;
                            trooperLocation[1] -= (float)(2 * Math.Sin(trooperRotation)) * 1.8f;

                            if (wayPoints.Count() > 0)
                            {
                                // Distance is measured from the position held before this update's
                                // step.
                                float distance = Vector2.Distance(trooperVector, new Vector2(wayPoints[0].X, wayPoints[0].Y));
                                if (distance < 50)
                                    wayPoints.RemoveAt(0);
                            }

                            timeStanding = 0;
                        }
                        else //if the trooper is positioned correctly
                        {
                            timeCovered++;
                            timeStanding++;
                            trooperAction = Action.standing;
                            // A target that has died is dropped so that a new one can be picked in
                            // the same update.
                            if (droidTarget != -1)
                            {
                                if (!mainGame.droidList[droidTarget].alive)
                                    droidTarget = -1;
                            }
                            if (droidTarget == -1) // no droid is currently targeted
                            {
                                // Scans droids in list order; each living droid within 1500 pixels
                                // is taken on a coin flip, and the last droid in the list is taken
                                // whenever it is reached and in range, so earlier droids are
                                // favoured. If none is in range the trooper keeps no target.
                                for (int i = 0; i < mainGame.droidList.Count(); i++)
                                {
                                    if (mainGame.droidList[i].alive)
                                    {
                                        Vector2 testDroidVector = new Vector2(mainGame.droidList[i].droidLocation[0], mainGame.droidList[i].droidLocation[1]);
                                        float distancebtw = Vector2.Distance(trooperVector, testDroidVector);
                                        if (distancebtw <= 1500)
                                        {
                                            Random random = new Random();
                                            int shootingorder = random.Next(2);
                                            if (shootingorder == 0 || i == mainGame.droidList.Count() - 1)
                                            {
                                                droidTarget = i;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            if (droidTarget != -1)
                            {
                                xWayPoint = trooperLocation[0] - mainGame.droidList[droidTarget].droidLocation[0];
                                yWayPoint = trooperLocation[1] - mainGame.droidList[droidTarget].droidLocation[1];
                                trooperRotation = (float)Math.Atan2(yWayPoint, xWayPoint);
                            }
                            // Any droid shot overlapping this 300 by 300 area, centred on the
                            // trooper, counts as incoming fire.
                            Rectangle safeZone = new Rectangle((int)trooperLocation[0] - 150, (int)trooperLocation[1] - 150, 300, 300);
                            bool Shotsfired = false;
                            for (int i = 0; i < mainGame.droidList.Count(); i++)
                            {
                                for (int j = 0; j < mainGame.droidList[i].listofShots.Count(); j++)
                                {
                                    if (safeZone.Intersects(mainGame.droidList[i].listofShots[j].shotRectangle))
                                    {
                                        Shotsfired = true;
                                        break;
                                    }
                                }
                            }
                            // Under fire, an upright trooper crouches with a chance of 1 in 9 on
                            // each update.
                            if (Shotsfired)
                            {
                                if (standing)
                                {
                                    Random random = new Random();
                                    int random2 = random.Next(9);
                                    if (random2 == 1)
                                        standing = false;
                                }
                            }
                            // While the crouch-down transition runs, the stand-up timer is reset
                            // and a new limit of 90 to 119 updates is rolled. This comes before
                            // the limit check so that the starting limit of 0 cannot stand the
                            // trooper straight back up.
                            if (!standing && oldStanding)
                            {
                                timeStanding = 0;
                                Random random = new Random();
                                standingLimit = 90 + (random.Next(30));
                            }

                            // Once the limit is reached the trooper stands again; while upright
                            // timeStanding keeps growing, so this check also keeps standing true.
                            if (timeStanding >= standingLimit)
                            {
                                timeStanding = 0;
                                standing = true;
                            }

                            // AI troopers fire only when upright and with a target, once every 20
                            // updates, from their own location instead of the screen centre.
                            if (standing) //Shoot back
                            {
                                if (droidTarget != -1)
                                {
                                    timeforNextShot--;
                                    if (timeforNextShot <= 0)
                                    {
                                        listofShots.Add(new Shot(mainGame, WhoIsShooting.cloneTrooper, trooperLocation[0], trooperLocation[1], trooperRotation, standing, false));
                                        listofShots[listofShots.Count() - 1].PlacetoGo(trooperRotation, mainGame.mouseState.X, mainGame.mouseState.Y);
                                        timeforNextShot = 20;
                                    }
                                }
                            }
                        }

                    }
                    else if (mainGame.trooperManager[0].troopersAssignment[instanceNumber] == TrooperAssignment.search) //assignment is to search for droids
                    {
                        // Every 120 updates a searching trooper turns 0.2 radians left or right at
                        // random.
                        timeforRotation--;
                        if (timeforRotation <= 0)
                        {
                            Random random = new Random();
                            timeforRotation = 120;
                            int turningDirection = random.Next(2);
                            if (turningDirection == 0)
                                trooperRotation += 0.2f;
                            else
                                trooperRotation -= 0.2f;
                        }
                        // (1.2, 1.2) lies at about 0.785 radians, so rotating it by the facing
                        // minus 0.8 gives a vector of length about 1.7 almost along the facing;
                        // negating it moves the trooper against its facing, the same direction the
                        // cover movement uses.
                        Vector2 velocityVector = -Vector2.Transform(new Vector2(1.2f, 1.2f), Matrix.CreateRotationZ(trooperRotation - .8f));

                        trooperLocation[0] += velocityVector.X;
                        trooperLocation[1] += velocityVector.Y;
                    }
                    else if (mainGame.trooperManager[0].troopersAssignment[instanceNumber] == TrooperAssignment.still) // standby mode
                    {
                        // A trooper on standby neither moves nor shoots.
                        trooperAction = Action.standing;
                    }
                }


                if (playerControlled) // to simulate the camera on the player
                {
                    // Any offset of the player's location from the centre is moved into
                    // playerMovement and the location snapped back; e.g. being at (410, 300) with
                    // a centre of (400, 300) subtracts 10 from playerMovement[0].
                    if (trooperLocation[0] != mainGame.screenWidth / 2 || trooperLocation[1] != mainGame.screenHeight / 2)
                    {
                        mainGame.playerMovement[0] -=  trooperLocation[0] - mainGame.screenWidth / 2;
                        mainGame.playerMovement[1] -= trooperLocation[1] - mainGame.screenHeight / 2;
                        trooperLocation[0] = mainGame.screenWidth / 2;
                        trooperLocation[1] = mainGame.screenHeight / 2;
                    }
                }


                // Picks the atlas grid and frame count for the action; ContentManager returns the
                // already loaded texture on repeated loads. A change of action restarts the new
                // animation at frame 0.
                if (trooperAction == Action.walking) //walking animation
                {
                    trooperImage = mainGame.Content.Load<Texture2D>("TrooperWalkAtlas");
                    rows = 5;
                    columns = 14;
                    totalFrames = 60;
                    if (oldAction != trooperAction)
                    {
                        currentFrame = 0;
                    }
                }
                else if (trooperAction == Action.running) // running animation
                {
                    trooperImage = mainGame.Content.Load<Texture2D>("TrooperRunAtlas");
                    rows = 3;
                    columns = 14;
                    totalFrames = 40;
                    if (oldAction != trooperAction)
                    {
                        currentFrame = 0;
                    }
                }
                else if (trooperAction == Action.standing)
                {
                    // Four stance states follow from standing (wanted) and oldStanding (reached):
                    // both true shows the single upright frame, both false the single crouch
                    // frame, and a mismatch plays the 16-frame stature-change atlas.
                    if (standing && oldStanding)
                    {
                        trooperImage = mainGame.Content.Load<Texture2D>("TrooperStandAtlas");
                        rows = 1;
                        columns = 1;
                        totalFrames = 1;
                        currentFrame = 0;
                    }
                    else if (standing && !oldStanding)
                    {
                        trooperImage = mainGame.Content.Load<Texture2D>("TrooperStatureChangeAtlas");
                        rows = 2;
                        columns = 14;
                        totalFrames = 16;
                        if (oldAction != trooperAction)
                        {
                            currentFrame = 0;
                        }
                        // Played backwards, standing up ends once the frame falls to 1 or 0, and
                        // the upright stance is then reached.
                        if (currentFrame <= 1)
                        {
                            currentFrame = 0;
                            oldStanding = true;
                        }
                    }
                    else if (!standing && oldStanding)
                    {
                        trooperImage = mainGame.Content.Load<Texture2D>("TrooperStatureChangeAtlas");
                        rows = 2;
                        columns = 14;
                        totalFrames = 16;

                        if (oldAction != trooperAction)
                        {
                            currentFrame = 0;
                        }
                        // Played forwards, crouching ends on frame 15, and the check below then
                        // switches to the crouch frame in the same update.
                        if (currentFrame >= totalFrames - 1)
                        {
                            currentFrame = 0;
                            oldStanding = false;
                        }
                    }
                    if (!oldStanding && !standing)
                    {
                        trooperImage = mainGame.Content.Load<Texture2D>("TrooperCrouchAtlas");
                        rows = 1;
                        columns = 1;
                        totalFrames = 1;
                        currentFrame = 0;
                    }
                }

            }
            else //death animation
            {
                // The death atlas holds 11 frames in one row; the frame advances every second
                // update and stops on the last.
                trooperAction = Action.dead;
                trooperImage = mainGame.Content.Load<Texture2D>("TrooperDeathAtlas");
                rows = 1;
                columns = 11;
                totalFrames = 11;
                // Once the player's death animation has finished, control moves to a randomly
                // chosen living trooper. This trooper is dead, so it is never a candidate; with
                // nobody alive, control stays here.
                if (currentFrame == totalFrames - 1 && playerControlled) // determine who is the next player
                {
                    List<int> possiblePlayers = new List<int>();
                    for (int i = 0; i < mainGame.trooperList.Count(); i++)
                    {
                        if (mainGame.trooperList[i].alive)
                        {
                            possiblePlayers.Add(i);
                        }
                    }
                    if (possiblePlayers.Count() > 0)
                    {
                        Random random = new Random();
                        int randomint = random.Next(possiblePlayers.Count());
                        playerControlled = false;
                        mainGame.trooperList[possiblePlayers[randomint]].playerControlled = true;
                    }
                }
                else if (!playerControlled)
                {
                    // A dead AI trooper on cover duty is put on standby, so this cleanup runs only
                    // once, and each cover slot in totalCover that matches its wall is marked
                    // available again.
                    if (mainGame.trooperManager[0].troopersAssignment[instanceNumber] == TrooperAssignment.cover) // is assignment is cover
                    {
                        mainGame.trooperManager[0].troopersAssignment[instanceNumber] = TrooperAssignment.still; // now stand by mode
                        for (int i = 0; i < mainGame.trooperManager[0].totalCover.Count(); i++)
                        {
                            // coverWall holds the same wall index as totalCover, which is how the
                            // matching slot is found.
                            if (mainGame.trooperManager[0].coverWall[instanceNumber] == mainGame.trooperManager[0].totalCover[i])
                                mainGame.trooperManager[0].coverAvailable[i] = true;
                        }
                        // Remove it from the manager's stuff and set stand by mode
                    }
                }
            }
            // Shots keep updating after the trooper dies. Finished shots are removed and the index
            // stepped back, so the shot that shifts into this slot is not skipped.
            for (int i = 0; i < listofShots.Count(); i++)
            {
                listofShots[i].Update(gameTime);
                if (listofShots[i].done)
                {
                    listofShots.Remove(listofShots[i]);
                    i--;
                }
            }
        }

        /// <summary>
        /// Rotates (0, 2) by the facing, giving (-2 sin, 2 cos), a 2-pixel step at right angles to
        /// the facing. The location is truncated to whole pixels before the step is added, so the
        /// result equals the rotated step only for whole-number inputs.
        /// </summary>
        public void FindSideways(float xLocation, float yLocation, float trooperRotation) // to find the vector perperndicular to the front of the trooper (to make him walk sideways)
        {
            Vector2 objectLocation = new Vector2((int)xLocation, (int)yLocation);
            objectLocation += Vector2.Transform(new Vector2(0, 2), Matrix.CreateRotationZ(trooperRotation));
            sidewaysVelocity[0] = objectLocation.X - xLocation;
            sidewaysVelocity[1] = objectLocation.Y - yLocation;
        }

        /// <summary>
        /// Draws this trooper's shots, then its current atlas frame. It opens and closes its own
        /// SpriteBatch Begin/End pair, so it must be called outside any pair the caller holds.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            drawn = true;
            timeSinceDrawn = 0;
            // Frame size comes from the atlas grid; e.g. frame 20 of the 14-column walk atlas sits
            // in row 1, column 6.
            int width = trooperImage.Width / columns;
            int height = trooperImage.Height / rows;
            int row = currentFrame / columns;
            int column = currentFrame % columns;
            // Rotation pivot, in source-frame pixels.
            Vector2 origin = new Vector2(138, 190);


            Rectangle sourceRectangle = new Rectangle(width * column, height * row, width, height);
            Rectangle destinationRectangle;
            // Both branches draw the frame 70 pixels smaller in each direction; the player is
            // always drawn at the screen centre.
            if (playerControlled)
                destinationRectangle = new Rectangle(mainGame.screenWidth / 2, mainGame.screenHeight / 2, width - 70, height - 70);
            else
                destinationRectangle = new Rectangle((int)trooperLocation[0], (int)trooperLocation[1], width - 70, height - 70);

            // A light grey tint marks the player while an AI trooper is close.
            if (troopersClose)
                trooperColor = new Color(225, 225, 225);
            else
                trooperColor = Color.White;
            foreach (Shot s in listofShots)
            {
                s.Draw(spriteBatch, gameTime);
            }


            spriteBatch.Begin();
            // Subtracting 1.57 makes the default facing of 1.57 draw with no rotation.
            spriteBatch.Draw(trooperImage, destinationRectangle, sourceRectangle, trooperColor, trooperRotation - 1.57f, origin, SpriteEffects.None, 1);
            spriteBatch.End();
        }
    }
    /// <summary>
    /// Mutable pair of floats, used here for waypoint positions.
    /// </summary>
    public class FloatVector
    {
        public float X, Y;

        public FloatVector(float xValue, float yValue)
        {
            X = xValue;
            Y = yValue;
        }
    }
}
