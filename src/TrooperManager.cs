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
    /// Assigns cover to the AI troopers. troopersAssignment and coverWall are indexed by position
    /// in mainGame.trooperList, so that list must not change order or size while this manager
    /// exists. A restart builds a new manager.
    /// </summary>
    public class TrooperManager
    {
        Game1 mainGame;

        bool firstTime;
        int timeRunning;

        /// <summary>
        /// keeps track of what all AI soldiers are doing
        /// </summary>
        public List<TrooperAssignment> troopersAssignment = new List<TrooperAssignment>();
        /// <summary>
        /// keeps track of all the indexes of what cover each AI soldier has
        /// </summary>
        public List<int> coverWall = new List<int>(), totalCover = new List<int>();
        /// <summary>
        /// keeps track of which wall are available for cover
        /// </summary>
        public List<bool> coverAvailable = new List<bool>();

        bool firstContact = false; //keeps track of if a droid has been found or not

        public TrooperManager(Game1 game)
        {
            mainGame = game;
            // There is one entry per trooper, the player at index 0 included, so the indices line
            // up with trooperList.
            for(int i=0; i<mainGame.trooperList.Count(); i++)
            {
                troopersAssignment.Add(TrooperAssignment.still);
                coverWall.Add(0);
            }
            firstTime = true;
            timeRunning = 0;
        }

        //deals with updating the main decision making
        public void Update (GameTime gameTime)
        {
            timeRunning++;

            // The cover lists are built on the first Update rather than in the constructor, from
            // whatever walls the terrain holds at that point. coverAvailable is indexed by
            // position in totalCover, not by wall index.
            if (firstTime)
            {
                totalCover.Clear();
                coverAvailable.Clear();
                for (int i=0; i<mainGame.terrain[0].wallTypes.Count();i++)
                {
                    if (mainGame.terrain[0].wallTypes[i] == WallType.cover)
                    {
                        totalCover.Add(i);
                        coverAvailable.Add(true);
                    }
                }
                firstTime = false;
            }
            for (int i = 0; i < mainGame.trooperList.Count(); i++)
            {
                //if the trooper isn't the player and they are alive
                if (!mainGame.trooperList[i].playerControlled && mainGame.trooperList[i].alive)
                {
                    if (mainGame.trooperList[i].droidTarget != -1) firstContact = true;
                    // A trooper without cover, including one marked search, tries again on every
                    // update.
                    if (troopersAssignment[i] != TrooperAssignment.cover)
                    {
                        //try to get to cover if they are close enough
                        Vector2 MyLocation; //reinitialized every loop
                        MyLocation = new Vector2(mainGame.trooperList[i].trooperLocation[0], mainGame.trooperList[i].trooperLocation[1]);
                        int closest = -1; //keeps track of closest index of valid cover that isn't behind the troopers
                        for (int j=0; j<totalCover.Count();j++)
                        {
                            Vector2 itemLocation = new Vector2(mainGame.terrain[0].wallRectangles[totalCover[j]].X, mainGame.terrain[0].wallRectangles[totalCover[j]].Y);
                            float distance = Vector2.Distance(MyLocation, itemLocation);
                            // This takes the first free cover in totalCover order within 750
                            // units, not the nearest one. The distance is measured to the wall
                            // rectangle's top-left corner.
                            if (distance <= 750 && coverAvailable[j])  //calculates distance between the soldier and the cover piece and then checks if it is less than a certain distance
                            {
                                closest = j;
                                break;
                            }
                            else closest = -1;
                        }
                        if (closest == -1) troopersAssignment[i] = TrooperAssignment.search;
                        else
                        {
                            // Marking the slot taken stops any other trooper from picking it. A
                            // trooper that dies keeps its claim, because only living troopers are
                            // processed.
                            troopersAssignment[i] = TrooperAssignment.cover;
                            coverAvailable[closest] = false;
                            coverWall[i] = totalCover[closest];
                        }
                    }
                    else if (troopersAssignment[i] == TrooperAssignment.cover) //calculates if the trooper should move off of the cover they are currently on
                    {
                        // This is compared with timeCovered: 150 before firstContact and 900 after
                        // it.
                        int advancementTime = 150;
                        if(firstContact) advancementTime=900;
                        // A trooper only advances while it has no droid targeted.
                        if (mainGame.trooperList[i].timeCovered >= advancementTime && mainGame.trooperList[i].droidTarget == -1) //if the soldier has been on a cover object for awhile, try to move to the next one
                        {
                            for (int j = 0; j < totalCover.Count(); j++)
                            {
                                // A smaller Y is further toward the droids, which start at
                                // negative Y, so troopers only ever move forward.
                                if(coverAvailable[j] && mainGame.terrain[0].wallRectangles[coverWall[i]].Y > mainGame.terrain[0].wallRectangles[totalCover[j]].Y)
                                {
                                    // coverWall holds a wall index, so its position in totalCover
                                    // is searched for to reach the matching coverAvailable slot.
                                    // The old cover is freed before the new one is claimed.
                                    int index=0;
                                    for(int k = 0; k<totalCover.Count(); k++)
                                    {
                                        if (coverWall[i] == totalCover[k])
                                        {
                                            index = k;
                                            break;
                                        }
                                    }
                                    coverAvailable[index]=true;
                                    coverWall[i] = totalCover[j];
                                    for (int k = 0; k < totalCover.Count(); k++)
                                    {
                                        if (coverWall[i] == totalCover[k])
                                        {
                                            index = k;
                                            break;
                                        }
                                    }
                                    coverAvailable[index] = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
