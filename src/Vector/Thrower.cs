/*
 * Builds and poses a jointed 2D javelin thrower. The constructor creates the body parts and sets
 * each part's sprites, pivot and offset from its parent. It links the parts into a tree rooted at
 * world, then defines named postures and appends them to the shared DataManager posture list.
 * Animate blends two of those postures into currentPosture by linear interpolation on time, and
 * writes the result into currentPosture's PartPosture objects in place. SetAthlete and
 * SetAthleteGrayscale restyle the figure from an Athlete by recolouring sprites at fixed list
 * indices and swapping the head and javelin textures. GetDrawList returns the visible parts in a
 * fixed order; it can restyle from the current competitor first and can leave out the javelin.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using SovietChallengeJavelin1980.Managers;
using SovietChallengeJavelin1980.Data;

namespace SovietChallengeJavelin1980.Vector
{
    /// <summary>
    /// world and allParts are not declared in this class, so they come from WorldObject. Every
    /// Part2D field below is wired into one tree by the constructor. Each posture field holds
    /// PartPosture entries that refer to these same Part2D instances, so replacing a part object
    /// after construction would leave the postures pointing at the old one.
    /// </summary>
    public class Thrower : WorldObject
    {
        /// <summary>
        /// Its sprite and pivot are replaced whenever an athlete is applied. The pivot is chosen
        /// per head texture by AdjustHeadPosition.
        /// </summary>
        private Part2D head;
        /// <summary>
        /// Hangs directly under world and is the parent of both chest and groin, so rotating it
        /// moves the whole body. Its sprites[0] takes the shirt colour.
        /// </summary>
        public Part2D abdomen;
        /// <summary>
        /// Holds two sprites in a fixed order: index 0 is the bare chest, which takes the skin
        /// colour, and index 1 is the outfit, which takes the shirt colour. It is the parent of
        /// head, both upper arms and chestLogo.
        /// </summary>
        private Part2D chest;
        /// <summary>
        /// Its single sprite takes the trunk colour. It is the parent of both thighs.
        /// </summary>
        public Part2D groin;
        /// <summary>
        /// footRight1 and footLeft1 are the thighs and footRight2 and footLeft2 the shins; the
        /// shoes are separate parts. Each thigh has a skin sprite at index 0 and a trunk-coloured
        /// outfit sprite at index 1.
        /// </summary>
        private Part2D footRight1, footRight2;
        private Part2D footLeft1, footLeft2;
        /// <summary>
        /// First link of the right arm chain: upper arm, then lower arm, then palm. The chain hangs
        /// from chest and ends in the javelin.
        /// </summary>
        public Part2D handRight1;
        private Part2D handRight2;
        /// <summary>
        /// Right palm; the javelin is its child, so the javelin follows every rotation of the upper
        /// arm, the forearm and this palm.
        /// </summary>
        public Part2D handRight3;
        /// <summary>
        /// chestLogo is a child of chest but is not added to allParts. Its sprite list starts empty
        /// and stays empty until SetChestLogo fills it.
        /// </summary>
        public Part2D handLeft1, chestLogo;
        private Part2D handLeft2;
        public Part2D handLeft3;
        /// <summary>
        /// javelinTip and javelinTail get no sprite and are never in the draw list. They are placed
        /// at opposite ends of the javelin's length through their parent offsets of 289 and -290.
        /// </summary>
        public Part2D javelin, javelinTip, javelinTail;
        /// <summary>
        /// Both shoes hold the same Sprite object, so a change to that object's properties shows on
        /// both feet.
        /// </summary>
        public Part2D shoeLeft, shoeRight;
        /// <summary>
        /// Holds the same angles as currentPosture's starting values, except shoeRight, which is
        /// -15 here and 10 there.
        /// </summary>
        public Posture aboutToThrow;
        public Posture waiting1, waiting2, waitingResult1, waitingResult2;
        /// <summary>
        /// The left-foot postures mirror the right-foot ones. For example, runningRightFootFront
        /// has footLeft1 at 40 and footRight1 at -35, and runningLeftFootFront swaps those two
        /// values.
        /// </summary>
        public Posture runningRightFootFront, runningRightFootMiddle, runningRightFootBehind, runningLeftFootFront, runningLeftFootMiddle, runningLeftFootBehind;
        /// <summary>
        /// Same leg pattern as the plain running postures. The arms are held nearly fixed:
        /// handRight1/2/3 are -20, 30 and -35 and handLeft1 is 70 in all six of these postures.
        /// </summary>
        public Posture step2_runningRightFootFront, step2_runningRightFootMiddle, step2_runningRightFootBehind, step2_runningLeftFootFront, step2_runningLeftFootMiddle, step2_runningLeftFootBehind;
        public Posture step2_jump;
        /// <summary>
        /// Run-up postures for the throw. In all four the right arm stays at -10, 20 and -25 while
        /// the legs and torso change.
        /// </summary>
        public Posture step3_throwingRightFootFront, step3_throwingRightFootMiddle, step3_throwingRightFootBehind, step3_throwingLeftFootDown;
        public Posture step3_throw;
        public Posture step3_afterThrow1, step3_afterThrow2;

        /// <summary>
        /// Working posture that Animate overwrites in place every time it is called. It is the only
        /// posture whose values change after construction, and it is also registered in
        /// DataManager's list, so readers of that list see the live blended values.
        /// </summary>
        public Posture currentPosture;
        /// <summary>
        /// When true, every GetDrawList call re-applies the current competitor's colours, logo,
        /// head and javelin. This overrides any earlier SetAthlete or SetAthleteGrayscale call made
        /// with a different athlete.
        /// </summary>
        public bool drawCurrentCompetitor=true;

        /// <summary>
        /// Read by GetDrawList to drop the javelin from the draw list. HideJavelin sets it and Init
        /// clears it.
        /// </summary>
        public bool hideJavelin = false;

        #region Public Methods

        /// <summary>
        /// Sets the head pivot to suit the selected head texture, keyed by athlete.head. Only the
        /// values 0 to 11 have a case; any other value leaves the previous origin in place, which
        /// for a fresh Thrower is the constructor's (50, 90). Both SetAthlete methods call it after
        /// swapping the head sprite, so the texture and its pivot change together.
        /// </summary>
        protected void AdjustHeadPosition(Athlete athlete)
        {
            switch (athlete.head)
            {
                // Example: head 0 gives (56.5, 90), which differs from the constructor's (50, 90).
                // The pivot therefore moves even for the default head once any athlete is applied.
                case 0: head.origin = new Vector2(56.5f, 90); break;
                case 1: head.origin = new Vector2(59, 103); break;
                case 2: head.origin = new Vector2(60, 107); break;
                case 3: head.origin = new Vector2(72, 110); break;
                case 4: head.origin = new Vector2(74, 110); break;
                case 5: head.origin = new Vector2(65, 100); break;
                case 6: head.origin = new Vector2(55, 90); break;
                case 7: head.origin = new Vector2(78, 120); break;
                case 8: head.origin = new Vector2(60, 108); break;
                case 9: head.origin = new Vector2(68, 115); break;
                case 10: head.origin = new Vector2(75, 120); break;
                case 11: head.origin = new Vector2(65, 122); break;
            }
        }

        /// <summary>
        /// Applies an athlete's grayscale look. It uses the same steps as SetAthlete but with the
        /// grayscale getters and the bw head and javelin textures. If drawCurrentCompetitor is
        /// true, the next GetDrawList call calls SetAthlete for the current competitor and restores
        /// colour, so the grayscale look only persists while that flag is false.
        /// </summary>
        public void SetAthleteGrayscale(Athlete athlete)
        {
            var spriteManager = SpriteManager.GetInstance();
            this.SetShirtColor(athlete.GetShirtColorGrayscale());
            this.SetTrunkColor(athlete.GetTrunkColorGrayscale());
            this.SetSkinColor(athlete.GetSkinColorGrayscale());
            this.SetChestLogo(athlete.GetChestLogoGrayscale());
            // Replaces the head's only sprite with a new Sprite object instead of recolouring it.
            // athlete.head selects both this texture and, in AdjustHeadPosition, its pivot.
            head.sprites[0] = new Sprite(spriteManager.bwHeads[athlete.head], Color.White);
            // The javelin also has a single sprite at index 0, set in the constructor, so
            // assigning slot 0 swaps its whole look.
            javelin.sprites[0] = new Sprite(spriteManager.bwJavelin, Color.White);
            AdjustHeadPosition(athlete);
        }

        /// <summary>
        /// Applies an athlete's colours, chest logo, head texture and javelin texture. Shirt, trunk
        /// and skin are recoloured in place on existing sprites, while the logo, head and javelin
        /// sprites are replaced with new objects. GetDrawList calls this on every call while
        /// drawCurrentCompetitor is true.
        /// </summary>
        public void SetAthlete(Athlete athlete)
        {
            var spriteManager = SpriteManager.GetInstance();
            this.SetShirtColor(athlete.GetShirtColor());
            this.SetTrunkColor(athlete.GetTrunkColor());
            this.SetSkinColor(athlete.GetSkinColor());
            this.SetChestLogo(athlete.GetChestLogo());
            head.sprites[0] = new Sprite(spriteManager.heads[athlete.head], Color.White);
            javelin.sprites[0] = new Sprite(spriteManager.javelin, Color.White);
            AdjustHeadPosition(athlete);
        }

        /// <summary>
        /// Installs a new logo texture and sets the pivot to a quarter of its size. Example: an 80
        /// by 40 texture gives origin (20, 10), the same pivot the constructor sets before any logo
        /// exists.
        /// </summary>
        public void SetChestLogo(Texture2D logo)
        {
            var spriteManager=SpriteManager.GetInstance();
            chestLogo.origin = new Vector2(spriteManager.GetSize(logo).X / 4, spriteManager.GetSize(logo).Y / 4);
            // Clearing before adding means chestLogo holds exactly one sprite after this call,
            // however many times it has been called.
            chestLogo.sprites.Clear();
            chestLogo.sprites.Add(new Sprite(logo, Color.White));
        }

        /// <summary>
        /// Relies on the constructor's sprite order: abdomen's only sprite and chest's second
        /// sprite, the outfit layer. Index 0 of chest is the skin layer and is left alone here.
        /// </summary>
        public void SetShirtColor(Color color)
        {
            abdomen.sprites[0].color = color;
            chest.sprites[1].color = color;
        }

        /// <summary>
        /// Colours groin's single sprite and the outfit layer (index 1) of each thigh. Index 0 of
        /// each thigh is skin and is set by SetSkinColor.
        /// </summary>
        public void SetTrunkColor(Color color)
        {
            groin.sprites[0].color = color;
            footLeft1.sprites[1].color = color;
            footRight1.sprites[1].color = color;
        }

        /// <summary>
        /// Recolours the skin layer of every arm segment, both thighs, both shins and the chest.
        /// Head, shoes, groin and javelin are not touched; head and javelin get their look from
        /// textures in SetAthlete.
        /// </summary>
        public void SetSkinColor(Color color)
        {
            handLeft1.sprites[0].color = color;
            handLeft2.sprites[0].color = color;
            handLeft3.sprites[0].color = color;
            handRight1.sprites[0].color = color;
            handRight2.sprites[0].color = color;
            handRight3.sprites[0].color = color;
            footLeft1.sprites[0].color = color;
            footLeft2.sprites[0].color = color;
            footRight1.sprites[0].color = color;
            footRight2.sprites[0].color = color;
            chest.sprites[0].color = color;
        }

        /// <summary>
        /// Prepares the figure for a new attempt by showing the javelin again and zeroing world's
        /// offset. It leaves currentPosture, drawCurrentCompetitor and the applied athlete as they
        /// are.
        /// </summary>
        public void Init()
        {
            hideJavelin = false;
            // world is the root of the part tree, so its offset is cleared here instead of the
            // offset of each part.
            world.offset.X = 0;
            world.offset.Y = 0;
        }

        /// <summary>
        /// Blends previous into next at currentTime and writes the result into currentPosture,
        /// returning the blend factor. Parts are matched by Part2D reference. A part listed in
        /// currentPosture but missing from previous or next blends from or toward angle 0 and
        /// offset (0, 0). Callers need nextTime different from previousTime, because the divisor is
        /// their difference.
        /// </summary>
        public double Animate(Posture previous, Posture next, double previousTime, double nextTime, double currentTime)
        {
            // Progress is the fraction of the interval already elapsed. Example: previousTime 100,
            // nextTime 300, currentTime 150 gives 1 - (150 / 200) = 0.25.
            double progress = 1 - ((nextTime - currentTime) / (nextTime - previousTime));
            // Only the upper end is clamped. Once currentTime passes nextTime the pose holds at
            // next, but a currentTime before previousTime gives a negative progress that
            // extrapolates past previous.
            if (progress > 1) progress = 1;

            // Iterates currentPosture's entries and scans both postures in full for each one. The
            // cost is the number of parts times the sum of the two posture sizes, 17 × 34 for the
            // postures built here.
            foreach (PartPosture partPosture in currentPosture)
            {
                // Zero defaults apply when previous or next has no entry for this part.
                float previousAngle=0;
                Vector2 previousOffset = new Vector2(0, 0);
                float nextAngle=0;
                Vector2 nextOffset = new Vector2(0, 0);

                // The scan does not stop at the first hit, so if a posture lists a part twice, its
                // last entry wins.
                foreach (PartPosture pPosture in previous)
                {
                    if (pPosture.part == partPosture.part)
                    {
                        previousAngle = pPosture.angle;
                        previousOffset = pPosture.offset;
                    }
                }

                // Same lookup for the target posture, with the same last-match rule.
                foreach (PartPosture nPosture in next)
                {
                    if (nPosture.part == partPosture.part)
                    {
                        nextAngle = nPosture.angle;
                        nextOffset = nPosture.offset;
                    }
                }

                // Angles are blended as plain numbers with no wrap-around. Example: handRight1
                // going from -5 in waiting1 to 292.5 in waitingResult1 passes 143.75 at progress
                // 0.5, sweeping 297.5 units instead of the short way to the equivalent -67.5.
                partPosture.angle = (float)(previousAngle + (progress * (nextAngle - previousAngle)));
                // Offsets blend on each axis with the same factor. The writes go into the
                // PartPosture objects held by currentPosture, so nothing has to be copied back.
                partPosture.offset.X = (float)(previousOffset.X + (progress * (nextOffset.X - previousOffset.X)));
                partPosture.offset.Y = (float)(previousOffset.Y + (progress * (nextOffset.Y - previousOffset.Y)));
            }

            // Returning the clamped factor lets the caller detect that the blend has reached 1 and
            // move on to the next pair of postures.
            return progress;
        }
        #endregion

        /// <summary>
        /// Builds the part objects first, then their appearance, then the tree, and finally the
        /// postures, which refer to the part objects and so must come after them. Each Thrower
        /// constructed appends its 26 postures to the shared DataManager list, so a second instance
        /// adds a second set that refers to that instance's own parts.
        /// </summary>
        public Thrower(Microsoft.Xna.Framework.Content.ContentManager content)
        {
            var spriteManager=SpriteManager.GetInstance();
            var dataManager=DataManager.GetInstance();

            // 19 parts go into allParts: every body part, the javelin and both javelin markers.
            // chestLogo and world are left out.
            head = new Part2D("head");
            allParts.Add(head);

            abdomen = new Part2D("abdomen");
            allParts.Add(abdomen);

            chest = new Part2D("chest");
            allParts.Add(chest);

            handRight1 = new Part2D("right upper arm");
            allParts.Add(handRight1);

            handRight2 = new Part2D("right lower arm");
            allParts.Add(handRight2);

            handRight3 = new Part2D("right palm");
            allParts.Add(handRight3);

            handLeft1 = new Part2D("left upper arm");
            allParts.Add(handLeft1);

            handLeft2 = new Part2D("left lower arm");
            allParts.Add(handLeft2);

            handLeft3 = new Part2D("left palm");
            allParts.Add(handLeft3);

            javelin = new Part2D("javelin");
            allParts.Add(javelin);

            javelinTip = new Part2D("javelin tip");
            allParts.Add(javelinTip);

            javelinTail = new Part2D("javelin tail");
            allParts.Add(javelinTail);

            groin = new Part2D("groin");
            allParts.Add(groin);

            footLeft1 = new Part2D("left tigh");
            allParts.Add(footLeft1);

            footLeft2 = new Part2D("left shin");
            allParts.Add(footLeft2);

            footRight1 = new Part2D("right tigh");
            allParts.Add(footRight1);

            footRight2 = new Part2D("right shin");
            allParts.Add(footRight2);

            shoeLeft = new Part2D("left foot");
            allParts.Add(shoeLeft);

            shoeRight = new Part2D("right foot");
            allParts.Add(shoeRight);

            // Root of the tree. It is not in allParts, has no sprite, and is never in the draw
            // list.
            world = new Part2D("world");

            #region parts format

            #region abdomen

            // abdomen sits at the root with a zero parent offset. Every other part is placed
            // relative to it through the tree.
            abdomen.sprites.Add(new Sprite(spriteManager.throwerAbdomen, Color.White));
            abdomen.origin = new Vector2(70, 135);
            abdomen.parentOffset = new Vector2(0, 0);
            abdomen.Angle = 0;

            #endregion

            #region chest

            // The order of these two Adds fixes the indices that SetSkinColor (0) and
            // SetShirtColor (1) rely on; swapping them would swap skin and shirt colours.
            chest.sprites.Add(new Sprite(spriteManager.throwerChest, Color.White));
            chest.sprites.Add(new Sprite(spriteManager.throwerChestOutfit, Color.White));
            chest.origin = new Vector2(80, 135);
            // Places the chest 85 units above the abdomen's pivot. Head, arms and logo are in turn
            // placed relative to this point.
            chest.parentOffset = new Vector2(0, -85);
            chest.Angle = 0;

            #endregion

            #region logo

            // Built separately because it is outside allParts. Its sprites are set to a fresh
            // empty list, so until SetChestLogo runs it contributes no image even though
            // GetDrawList includes it.
            chestLogo = new Part2D("logo");
            chestLogo.origin = new Vector2(20, 10);
            chestLogo.parentOffset = new Vector2(-15, -33);
            chestLogo.Angle = 0;
            chestLogo.sprites = new List<Sprite>();
            // 0.5 is the only multiplier set on any part in this class. SetChestLogo's
            // quarter-size origin is computed independently of it.
            chestLogo.multiplier = 0.5f;

            #endregion

            #region head

            // Starts with heads[0] and a pivot of (50, 90). Both are replaced the first time an
            // athlete is applied.
            head.sprites.Add(new Sprite(spriteManager.heads[0], Color.White));
            head.origin = new Vector2(50, 90);
            head.parentOffset = new Vector2(5, -115);
            head.Angle = 0;

            #endregion

            #region hand right

            // Right arm segments chain toward negative x: -55 from the chest, then -100 and -95.
            // Their pivots sit near the right end of each texture (x 114 and 80), so each segment
            // extends leftward from its joint.
            handRight1.sprites.Add(new Sprite(spriteManager.throwerHandRight1, Color.White));
            handRight1.origin = new Vector2(114, 27);
            handRight1.parentOffset = new Vector2(-55, -85);
            handRight1.Angle = 0;

            handRight2.sprites.Add(new Sprite(spriteManager.throwerHandRight2, Color.White));
            handRight2.origin = new Vector2(114, 24);
            handRight2.parentOffset = new Vector2(-100, 0);
            handRight2.Angle = 0;

            handRight3.sprites.Add(new Sprite(spriteManager.throwerHandRight3, Color.White));
            handRight3.origin = new Vector2(80, 30);
            handRight3.parentOffset = new Vector2(-95, 0);
            handRight3.Angle = 0;

            #endregion

            #region hand left

            // The left arm mirrors the right: offsets run toward positive x (45, 95, 100) and the
            // pivots sit near the left end of each texture (x 15 and 3).
            handLeft1.sprites.Add(new Sprite(spriteManager.throwerHandLeft1, Color.White));
            handLeft1.origin = new Vector2(15, 27);
            handLeft1.parentOffset = new Vector2(45, -85);
            handLeft1.Angle = 0;

            handLeft2.sprites.Add(new Sprite(spriteManager.throwerHandLeft2, Color.White));
            handLeft2.origin = new Vector2(3, 24);
            handLeft2.parentOffset = new Vector2(95, 0);
            handLeft2.Angle = 0;

            handLeft3.sprites.Add(new Sprite(spriteManager.throwerHandLeft3, Color.White));
            handLeft3.origin = new Vector2(3, 30);
            handLeft3.parentOffset = new Vector2(100, -10);
            handLeft3.Angle = 0;

            #endregion

            #region javelin

            // Pivot at x 290 along the texture. It is placed 40 units back from the palm's joint,
            // so palm rotation swings the javelin around that point.
            javelin.sprites.Add(new Sprite(spriteManager.javelin, Color.White));
            javelin.origin = new Vector2(290, 8);
            javelin.parentOffset = new Vector2(-40, 0);
            javelin.Angle = 0;

            // The tip and tail markers sit at +289 and -290 along the javelin from its pivot.
            // Their y offsets are both 8.5, close to the javelin pivot's y of 8.
            javelinTip.origin=new Vector2(0,0);
            javelinTip.parentOffset=new Vector2(289,8.5f);
            javelinTip.Angle=0;

            javelinTail.origin = new Vector2(0, 0);
            javelinTail.parentOffset = new Vector2(-290, 8.5f);
            javelinTail.Angle = 0;

            #endregion

            #region groin

            // Hangs 20 units below and 10 to the left of the abdomen's pivot. It carries both
            // legs, so groin angles in a posture tilt both legs together.
            groin.sprites.Add(new Sprite(spriteManager.throwerGroin, Color.White));
            groin.origin = new Vector2(55, 48);
            groin.parentOffset = new Vector2(-10, 20);
            groin.Angle = 0;

            #endregion

            #region foot left

            // Same ordering rule as chest: skin at index 0 and outfit at index 1, matching
            // SetSkinColor and SetTrunkColor.
            footLeft1.sprites.Add(new Sprite(spriteManager.throwerFootLeft1, Color.White));
            footLeft1.sprites.Add(new Sprite(spriteManager.throwerFootLeft1Outfit, Color.White));
            footLeft1.origin = new Vector2(42, 44);
            footLeft1.parentOffset = new Vector2(17, 0);
            footLeft1.Angle = 0;

            footLeft2.sprites.Add(new Sprite(spriteManager.throwerFootLeft2, Color.White));
            footLeft2.origin = new Vector2(32, 25);
            // Each shin hangs 150 units down the thigh, and each shoe another 150 down the shin.
            footLeft2.parentOffset = new Vector2(5, 150);
            footLeft2.Angle = 0;

            #endregion

            #region foot right

            footRight1.sprites.Add(new Sprite(spriteManager.throwerFootRight1, Color.White));
            footRight1.sprites.Add(new Sprite(spriteManager.throwerFootRight1Outfit, Color.White));
            footRight1.origin = new Vector2(42, 44);
            // The right thigh sits at -25 on x and the left at 17, both level with the groin's
            // pivot.
            footRight1.parentOffset = new Vector2(-25, 0);
            footRight1.Angle = 0;

            footRight2.sprites.Add(new Sprite(spriteManager.throwerFootRight2, Color.White));
            footRight2.origin = new Vector2(32, 25);
            footRight2.parentOffset = new Vector2(5, 150);
            footRight2.Angle = 0;

            #endregion

            #region shoe left

            // Shoes get no colour from any setter here; they keep the Color.White tint this
            // constructor gives them.
            shoeLeft.sprites.Add(new Sprite(spriteManager.throwerShoe, Color.White));
            shoeLeft.origin = new Vector2(30, 10);
            shoeLeft.parentOffset = new Vector2(0, 150);
            shoeLeft.Angle = 0;

            #endregion

            #region shoe right

            // Adds the left shoe's Sprite object itself rather than a new one, so property changes
            // to it show on both feet. Replacing sprites[0] on one shoe would not affect the
            // other.
            shoeRight.sprites.Add(shoeLeft.sprites[0]);
            shoeRight.origin = new Vector2(30, 10);
            shoeRight.parentOffset = new Vector2(0, 150);
            shoeRight.Angle = 0;

            #endregion

            #endregion

            #region parts tree

            // Parent links decide what moves with what: rotating a parent carries all of its
            // descendants.
            world.children.Add(abdomen);
            abdomen.children.Add(chest);
            chest.children.Add(head);

            chest.children.Add(handRight1);
            chest.children.Add(chestLogo);

            handRight1.children.Add(handRight2);
            handRight2.children.Add(handRight3);
            // The javelin is attached at the end of the right arm chain, and its two markers hang
            // from it.
            handRight3.children.Add(javelin);
            javelin.children.Add(javelinTip);
            javelin.children.Add(javelinTail);

            chest.children.Add(handLeft1);
            handLeft1.children.Add(handLeft2);
            handLeft2.children.Add(handLeft3);

            // Legs hang from groin, which hangs from abdomen, so abdomen rotation also swings the
            // legs.
            abdomen.children.Add(groin);
            groin.children.Add(footLeft1);
            groin.children.Add(footRight1);
            footLeft1.children.Add(footLeft2);
            footRight1.children.Add(footRight2);
            footLeft2.children.Add(shoeLeft);
            footRight2.children.Add(shoeRight);

            #endregion

            #region postures

            #region defaults

            // Seeded with the same values as aboutToThrow, apart from shoeRight. Its entry set
            // decides which parts Animate updates; a part absent from it is never animated.
            currentPosture = new Posture("currentPosture");
            
            // Entry order does not matter to Animate, which finds parts by reference. Later
            // postures list the leg parts in a different order without effect.
            currentPosture.Add(new PartPosture(abdomen, -10));
            currentPosture.Add(new PartPosture(chest, -30));
            currentPosture.Add(new PartPosture(head, 0));
            currentPosture.Add(new PartPosture(handRight1, 0));
            currentPosture.Add(new PartPosture(handRight2, 10));
            currentPosture.Add(new PartPosture(handRight3, -10));
            currentPosture.Add(new PartPosture(handLeft1, 20));
            currentPosture.Add(new PartPosture(handLeft2, -20));
            currentPosture.Add(new PartPosture(handLeft3, -10));
            currentPosture.Add(new PartPosture(javelin, -10));
            currentPosture.Add(new PartPosture(groin, 10));
            currentPosture.Add(new PartPosture(footLeft1, -30));
            currentPosture.Add(new PartPosture(footLeft2, 10));
            currentPosture.Add(new PartPosture(footRight1, 20));
            currentPosture.Add(new PartPosture(footRight2, 20));
            currentPosture.Add(new PartPosture(shoeLeft, 20));
            currentPosture.Add(new PartPosture(shoeRight, 10));

            // Registering the working posture puts a mutable object in the shared list; its values
            // there change on every Animate call.
            dataManager.postures.Add(currentPosture);

            #endregion

            #region aboutToThrow

            // Starting pose for the throw sequence; apart from shoeRight it matches
            // currentPosture's initial values.
            aboutToThrow = new Posture("aboutToThrow");

            aboutToThrow.Add(new PartPosture(abdomen, -10));
            aboutToThrow.Add(new PartPosture(chest, -30));
            aboutToThrow.Add(new PartPosture(head, 0));            
            aboutToThrow.Add(new PartPosture(handRight1, 0));
            aboutToThrow.Add(new PartPosture(handRight2, 10));
            aboutToThrow.Add(new PartPosture(handRight3, -10));
            aboutToThrow.Add(new PartPosture(handLeft1, 20));
            aboutToThrow.Add(new PartPosture(handLeft2, -20));
            aboutToThrow.Add(new PartPosture(handLeft3, -10));
            aboutToThrow.Add(new PartPosture(javelin, -10));  
            aboutToThrow.Add(new PartPosture(groin, 10));
            aboutToThrow.Add(new PartPosture(footLeft1, -30));
            aboutToThrow.Add(new PartPosture(footLeft2, 10));
            aboutToThrow.Add(new PartPosture(footRight1, 20));
            aboutToThrow.Add(new PartPosture(footRight2, 20));
            aboutToThrow.Add(new PartPosture(shoeLeft, 20));
            aboutToThrow.Add(new PartPosture(shoeRight, -15));

            dataManager.postures.Add(aboutToThrow);

            #endregion

            #region waiting1

            // waiting1 and waiting2 differ by at most 5 units on any part. Blending between them
            // changes the pose only slightly.
            waiting1 = new Posture("waiting1");

            waiting1.Add(new PartPosture(abdomen, -5));
            waiting1.Add(new PartPosture(chest, -5));
            waiting1.Add(new PartPosture(head, 5));
            waiting1.Add(new PartPosture(handRight1, -5));
            waiting1.Add(new PartPosture(handRight2, 100));
            waiting1.Add(new PartPosture(handRight3, -85));
            waiting1.Add(new PartPosture(handLeft1, 82.5f));
            waiting1.Add(new PartPosture(handLeft2, -10));
            waiting1.Add(new PartPosture(handLeft3, -10));
            waiting1.Add(new PartPosture(javelin, -10));
            waiting1.Add(new PartPosture(groin, 5));
            waiting1.Add(new PartPosture(footLeft1, -15));
            waiting1.Add(new PartPosture(footLeft2, 0));
            waiting1.Add(new PartPosture(footRight1, 10));
            waiting1.Add(new PartPosture(footRight2, 10));
            waiting1.Add(new PartPosture(shoeLeft, 10));
            waiting1.Add(new PartPosture(shoeRight, -20));

            dataManager.postures.Add(waiting1);

            #endregion

            #region waiting2

            waiting2 = new Posture("waiting2");

            // Torso, chest, head and groin angles shift by 1.5 from waiting1, and the right upper
            // arm by 2.5.
            waiting2.Add(new PartPosture(abdomen, -3.5f));
            waiting2.Add(new PartPosture(chest, -3.5f));
            waiting2.Add(new PartPosture(head, 3.5f));
            waiting2.Add(new PartPosture(handRight1, -7.5f));
            waiting2.Add(new PartPosture(handRight2, 100));
            waiting2.Add(new PartPosture(handRight3, -90));
            waiting2.Add(new PartPosture(handLeft1, 80));
            waiting2.Add(new PartPosture(handLeft2, -10));
            waiting2.Add(new PartPosture(handLeft3, -10));
            waiting2.Add(new PartPosture(javelin, -10));
            waiting2.Add(new PartPosture(groin, 3.5f));
            waiting2.Add(new PartPosture(footLeft1, -15));
            waiting2.Add(new PartPosture(footLeft2, 0));
            waiting2.Add(new PartPosture(footRight1, 10));
            waiting2.Add(new PartPosture(footRight2, 10));
            waiting2.Add(new PartPosture(shoeLeft, 10));
            waiting2.Add(new PartPosture(shoeRight, -20));

            dataManager.postures.Add(waiting2);

            #endregion

            #region waitingResult1

            // Its name string is "waiting1Result", unlike the field name, so anything that looks
            // postures up by name must use that string.
            waitingResult1 = new Posture("waiting1Result");

            waitingResult1.Add(new PartPosture(abdomen, -4));
            waitingResult1.Add(new PartPosture(chest, -4));
            waitingResult1.Add(new PartPosture(head, 5));
            // 292.5 is used here in place of the equivalent -67.5. Because Animate interpolates
            // without wrapping, the arm swings the long way when blended from a waiting posture.
            waitingResult1.Add(new PartPosture(handRight1, 292.5f,0,-15));
            waitingResult1.Add(new PartPosture(handRight2, -20));
            waitingResult1.Add(new PartPosture(handRight3, -10));
            // Entries with two extra numbers differ from the two-argument form. Animate blends
            // offsets along with angles, and entries given only an angle start with offset (0, 0).
            waitingResult1.Add(new PartPosture(handLeft1, 82.5f,-5,-2));
            waitingResult1.Add(new PartPosture(handLeft2, -10,-2,2));
            waitingResult1.Add(new PartPosture(handLeft3, -10));
            waitingResult1.Add(new PartPosture(javelin, -10));
            waitingResult1.Add(new PartPosture(groin, 5));
            waitingResult1.Add(new PartPosture(footLeft1, -15));
            waitingResult1.Add(new PartPosture(footLeft2, 0));
            waitingResult1.Add(new PartPosture(footRight1, 10));
            waitingResult1.Add(new PartPosture(footRight2, 10));
            waitingResult1.Add(new PartPosture(shoeLeft, 10));
            waitingResult1.Add(new PartPosture(shoeRight, -20));

            dataManager.postures.Add(waitingResult1);

            #endregion

            #region waitingResult2

            // Near-duplicate of waitingResult1, with the arm values rounded down by half a unit
            // and a smaller lean on the torso.
            waitingResult2 = new Posture("waitingResult2");

            waitingResult2.Add(new PartPosture(abdomen, -3.5f));
            waitingResult2.Add(new PartPosture(chest, -3.5f));
            waitingResult2.Add(new PartPosture(head, 3.5f));
            waitingResult2.Add(new PartPosture(handRight1, 292, 0,-15));
            waitingResult2.Add(new PartPosture(handRight2, -20));
            waitingResult2.Add(new PartPosture(handRight3, -10));
            waitingResult2.Add(new PartPosture(handLeft1, 82, -5, -2));
            waitingResult2.Add(new PartPosture(handLeft2, -10, -2, 2));
            waitingResult2.Add(new PartPosture(handLeft3, -10));
            waitingResult2.Add(new PartPosture(javelin, -10));
            waitingResult2.Add(new PartPosture(groin, 3.5f));
            waitingResult2.Add(new PartPosture(footLeft1, -15));
            waitingResult2.Add(new PartPosture(footLeft2, 0));
            waitingResult2.Add(new PartPosture(footRight1, 10));
            waitingResult2.Add(new PartPosture(footRight2, 10));
            waitingResult2.Add(new PartPosture(shoeLeft, 10));
            waitingResult2.Add(new PartPosture(shoeRight, -20));

            dataManager.postures.Add(waitingResult2);

            #endregion

            #region runningRightFootFront

            // Front, middle and behind give three leg positions per side. Abdomen, chest and groin
            // lean less from front (5 and -5) to middle (2.5) to behind (0).
            runningRightFootFront = new Posture("runningRightFootFront");

            runningRightFootFront.Add(new PartPosture(abdomen, 5));
            // Chest and head carry the extra pair of values in the front and middle postures only;
            // the behind postures give them angle alone.
            runningRightFootFront.Add(new PartPosture(chest, 5,0,4));
            runningRightFootFront.Add(new PartPosture(head, -10,0,2));
            runningRightFootFront.Add(new PartPosture(handRight1, -30));
            runningRightFootFront.Add(new PartPosture(handRight2, 95));
            runningRightFootFront.Add(new PartPosture(handRight3, -90));
            runningRightFootFront.Add(new PartPosture(handLeft1, 70));
            runningRightFootFront.Add(new PartPosture(handLeft2, -110));
            runningRightFootFront.Add(new PartPosture(handLeft3, -10));
            runningRightFootFront.Add(new PartPosture(javelin, 0));
            runningRightFootFront.Add(new PartPosture(groin, -5));
            runningRightFootFront.Add(new PartPosture(footLeft1, 40));
            runningRightFootFront.Add(new PartPosture(footLeft2, 40));
            runningRightFootFront.Add(new PartPosture(shoeLeft, 20));
            runningRightFootFront.Add(new PartPosture(footRight1, -35));
            runningRightFootFront.Add(new PartPosture(footRight2, 25));
            runningRightFootFront.Add(new PartPosture(shoeRight, 0));

            dataManager.postures.Add(runningRightFootFront);

            #endregion

            #region runningRightFootMiddle

            // In the middle position the trailing shin bends to 110, the sharpest leg angle in the
            // running set.
            runningRightFootMiddle = new Posture("runningRightFootMiddle");

            runningRightFootMiddle.Add(new PartPosture(abdomen, 2.5f));
            runningRightFootMiddle.Add(new PartPosture(chest, 2.5f,0,2));
            runningRightFootMiddle.Add(new PartPosture(head, -2.5f,0,2));
            runningRightFootMiddle.Add(new PartPosture(handRight1, -20));
            runningRightFootMiddle.Add(new PartPosture(handRight2, 90));
            runningRightFootMiddle.Add(new PartPosture(handRight3, -80));
            runningRightFootMiddle.Add(new PartPosture(handLeft1, 110));
            runningRightFootMiddle.Add(new PartPosture(handLeft2, -90));
            runningRightFootMiddle.Add(new PartPosture(handLeft3, -10));
            runningRightFootMiddle.Add(new PartPosture(javelin, 0));
            runningRightFootMiddle.Add(new PartPosture(groin, -2.5f));
            runningRightFootMiddle.Add(new PartPosture(footLeft1, -10));
            runningRightFootMiddle.Add(new PartPosture(footLeft2, 110));
            runningRightFootMiddle.Add(new PartPosture(shoeLeft, 10));
            runningRightFootMiddle.Add(new PartPosture(footRight1, -10));
            runningRightFootMiddle.Add(new PartPosture(footRight2, 30));
            runningRightFootMiddle.Add(new PartPosture(shoeRight, -20));

            dataManager.postures.Add(runningRightFootMiddle);

            #endregion

            #region runningRightFootBehind

            runningRightFootBehind = new Posture("runningRightFootBehind");

            runningRightFootBehind.Add(new PartPosture(abdomen, 0));
            runningRightFootBehind.Add(new PartPosture(chest, 0));
            runningRightFootBehind.Add(new PartPosture(head, 0));
            runningRightFootBehind.Add(new PartPosture(handRight1, -20));
            runningRightFootBehind.Add(new PartPosture(handRight2, 90));
            runningRightFootBehind.Add(new PartPosture(handRight3, -80));
            runningRightFootBehind.Add(new PartPosture(handLeft1, 150));
            runningRightFootBehind.Add(new PartPosture(handLeft2, -70));
            runningRightFootBehind.Add(new PartPosture(handLeft3, -10));
            runningRightFootBehind.Add(new PartPosture(javelin, 0));
            runningRightFootBehind.Add(new PartPosture(groin, 0));
            runningRightFootBehind.Add(new PartPosture(footLeft1, -20));
            runningRightFootBehind.Add(new PartPosture(footLeft2, 60));
            runningRightFootBehind.Add(new PartPosture(shoeLeft, 15));
            runningRightFootBehind.Add(new PartPosture(footRight1, 30));
            runningRightFootBehind.Add(new PartPosture(footRight2, 0));
            runningRightFootBehind.Add(new PartPosture(shoeRight, -20));

            dataManager.postures.Add(runningRightFootBehind);

            #endregion

            #region runningLeftFootFront

            // Mirror of runningRightFootFront for the legs and shoes. The left arm also differs:
            // 150 and -70 instead of 70 and -110.
            runningLeftFootFront = new Posture("runningLeftFootFront");

            runningLeftFootFront.Add(new PartPosture(abdomen, 5));
            runningLeftFootFront.Add(new PartPosture(chest, 5,0,4));
            runningLeftFootFront.Add(new PartPosture(head, -10,0,2));
            runningLeftFootFront.Add(new PartPosture(handRight1, -30));
            runningLeftFootFront.Add(new PartPosture(handRight2, 95));
            runningLeftFootFront.Add(new PartPosture(handRight3, -90));
            runningLeftFootFront.Add(new PartPosture(handLeft1, 150));
            runningLeftFootFront.Add(new PartPosture(handLeft2, -70));
            runningLeftFootFront.Add(new PartPosture(handLeft3, -10));
            runningLeftFootFront.Add(new PartPosture(javelin, 0));
            runningLeftFootFront.Add(new PartPosture(groin, -5));
            runningLeftFootFront.Add(new PartPosture(footLeft1, -35));
            runningLeftFootFront.Add(new PartPosture(footLeft2, 25));
            runningLeftFootFront.Add(new PartPosture(shoeLeft, 0));
            runningLeftFootFront.Add(new PartPosture(footRight1, 40));
            runningLeftFootFront.Add(new PartPosture(footRight2, 40));
            runningLeftFootFront.Add(new PartPosture(shoeRight, 20));

            dataManager.postures.Add(runningLeftFootFront);

            #endregion

            #region runningLeftFootMiddle

            // The left arm here is the same as in runningLeftFootFront (150 and -70).
            runningLeftFootMiddle = new Posture("runningLeftFootMiddle");

            runningLeftFootMiddle.Add(new PartPosture(abdomen, 2.5f));
            runningLeftFootMiddle.Add(new PartPosture(chest, 2.5f,0,2));
            runningLeftFootMiddle.Add(new PartPosture(head, -2.5f,0,2));
            runningLeftFootMiddle.Add(new PartPosture(handRight1, -20));
            runningLeftFootMiddle.Add(new PartPosture(handRight2, 90));
            runningLeftFootMiddle.Add(new PartPosture(handRight3, -80));
            runningLeftFootMiddle.Add(new PartPosture(handLeft1, 150));
            runningLeftFootMiddle.Add(new PartPosture(handLeft2, -70));
            runningLeftFootMiddle.Add(new PartPosture(handLeft3, -10));
            runningLeftFootMiddle.Add(new PartPosture(javelin, 0));
            runningLeftFootMiddle.Add(new PartPosture(groin, -2.5f));
            runningLeftFootMiddle.Add(new PartPosture(footLeft1, -10));
            runningLeftFootMiddle.Add(new PartPosture(footLeft2, 30));
            runningLeftFootMiddle.Add(new PartPosture(shoeLeft, -20));
            runningLeftFootMiddle.Add(new PartPosture(footRight1, -10));
            runningLeftFootMiddle.Add(new PartPosture(footRight2, 110));
            runningLeftFootMiddle.Add(new PartPosture(shoeRight, 10));

            dataManager.postures.Add(runningLeftFootMiddle);

            #endregion

            #region runningLeftFootBehind

            // Right-leg entries come first here; Animate matches by part, so this ordering has no
            // effect.
            runningLeftFootBehind = new Posture("runningLeftFootBehind");

            runningLeftFootBehind.Add(new PartPosture(abdomen, 0));
            runningLeftFootBehind.Add(new PartPosture(chest, 0));
            runningLeftFootBehind.Add(new PartPosture(head, 0));
            runningLeftFootBehind.Add(new PartPosture(handRight1, -20));
            runningLeftFootBehind.Add(new PartPosture(handRight2, 90));
            runningLeftFootBehind.Add(new PartPosture(handRight3, -80));
            runningLeftFootBehind.Add(new PartPosture(handLeft1, 110));
            runningLeftFootBehind.Add(new PartPosture(handLeft2, -90));
            runningLeftFootBehind.Add(new PartPosture(handLeft3, -10));
            runningLeftFootBehind.Add(new PartPosture(javelin, 0));
            runningLeftFootBehind.Add(new PartPosture(groin, 0));
            runningLeftFootBehind.Add(new PartPosture(footRight1, -20));
            runningLeftFootBehind.Add(new PartPosture(footRight2, 60));
            runningLeftFootBehind.Add(new PartPosture(shoeRight, 15));
            runningLeftFootBehind.Add(new PartPosture(footLeft1, 30));
            runningLeftFootBehind.Add(new PartPosture(footLeft2, 0));
            runningLeftFootBehind.Add(new PartPosture(shoeLeft, -20));

            dataManager.postures.Add(runningLeftFootBehind);

            #endregion

            #region step2_runningRightFootFront

            // The arm values are constant across all six step2 running postures. Blending between
            // them therefore moves only legs, torso and head, keeping the javelin steady.
            step2_runningRightFootFront = new Posture("step2_runningRightFootFront");

            step2_runningRightFootFront.Add(new PartPosture(abdomen, 0));
            step2_runningRightFootFront.Add(new PartPosture(chest, -5,0,4));
            step2_runningRightFootFront.Add(new PartPosture(head, -5,0,2));
            step2_runningRightFootFront.Add(new PartPosture(handRight1, -20));
            step2_runningRightFootFront.Add(new PartPosture(handRight2, 30));
            step2_runningRightFootFront.Add(new PartPosture(handRight3, -35));
            step2_runningRightFootFront.Add(new PartPosture(handLeft1, 70));
            step2_runningRightFootFront.Add(new PartPosture(handLeft2, -30));
            step2_runningRightFootFront.Add(new PartPosture(handLeft3, -10));
            step2_runningRightFootFront.Add(new PartPosture(javelin, 0));
            step2_runningRightFootFront.Add(new PartPosture(groin, 0));
            step2_runningRightFootFront.Add(new PartPosture(footLeft1, 40));
            step2_runningRightFootFront.Add(new PartPosture(footLeft2, 40));
            step2_runningRightFootFront.Add(new PartPosture(shoeLeft, 20));
            step2_runningRightFootFront.Add(new PartPosture(footRight1, -35));
            step2_runningRightFootFront.Add(new PartPosture(footRight2, 25));
            step2_runningRightFootFront.Add(new PartPosture(shoeRight, 0));

            dataManager.postures.Add(step2_runningRightFootFront);

            #endregion

            #region step2_runningRightFootMiddle

            step2_runningRightFootMiddle = new Posture("step2_runningRightFootMiddle");

            step2_runningRightFootMiddle.Add(new PartPosture(abdomen, 0));
            step2_runningRightFootMiddle.Add(new PartPosture(chest, -5,0,2));
            step2_runningRightFootMiddle.Add(new PartPosture(head, -5,0,2));
            step2_runningRightFootMiddle.Add(new PartPosture(handRight1, -20));
            step2_runningRightFootMiddle.Add(new PartPosture(handRight2, 30));
            step2_runningRightFootMiddle.Add(new PartPosture(handRight3, -35));
            step2_runningRightFootMiddle.Add(new PartPosture(handLeft1, 70));
            step2_runningRightFootMiddle.Add(new PartPosture(handLeft2, -30));
            step2_runningRightFootMiddle.Add(new PartPosture(handLeft3, -10));
            step2_runningRightFootMiddle.Add(new PartPosture(javelin, 0));
            step2_runningRightFootMiddle.Add(new PartPosture(groin, 0));
            step2_runningRightFootMiddle.Add(new PartPosture(footLeft1, -10));
            step2_runningRightFootMiddle.Add(new PartPosture(footLeft2, 110));
            step2_runningRightFootMiddle.Add(new PartPosture(shoeLeft, 10));
            step2_runningRightFootMiddle.Add(new PartPosture(footRight1, -10));
            step2_runningRightFootMiddle.Add(new PartPosture(footRight2, 30));
            step2_runningRightFootMiddle.Add(new PartPosture(shoeRight, -20));

            dataManager.postures.Add(step2_runningRightFootMiddle);

            #endregion

            #region step2_runningRightFootBehind

            step2_runningRightFootBehind = new Posture("step2_runningRightFootBehind");

            step2_runningRightFootBehind.Add(new PartPosture(abdomen, 0));
            step2_runningRightFootBehind.Add(new PartPosture(chest, -5));
            step2_runningRightFootBehind.Add(new PartPosture(head, -5));
            step2_runningRightFootBehind.Add(new PartPosture(handRight1, -20));
            step2_runningRightFootBehind.Add(new PartPosture(handRight2, 30));
            step2_runningRightFootBehind.Add(new PartPosture(handRight3, -35));
            step2_runningRightFootBehind.Add(new PartPosture(handLeft1, 70));
            step2_runningRightFootBehind.Add(new PartPosture(handLeft2, -30));
            step2_runningRightFootBehind.Add(new PartPosture(handLeft3, -10));
            step2_runningRightFootBehind.Add(new PartPosture(javelin, 0));
            step2_runningRightFootBehind.Add(new PartPosture(groin, 0));
            step2_runningRightFootBehind.Add(new PartPosture(footLeft1, -20));
            step2_runningRightFootBehind.Add(new PartPosture(footLeft2, 60));
            // shoeLeft is -40 here, compared with 15 in the plain runningRightFootBehind.
            step2_runningRightFootBehind.Add(new PartPosture(shoeLeft, -40));
            step2_runningRightFootBehind.Add(new PartPosture(footRight1, 30));
            step2_runningRightFootBehind.Add(new PartPosture(footRight2, 0));
            step2_runningRightFootBehind.Add(new PartPosture(shoeRight, -20));

            dataManager.postures.Add(step2_runningRightFootBehind);

            #endregion

            #region step2_runningLeftFootFront

            step2_runningLeftFootFront = new Posture("step2_runningLeftFootFront");

            step2_runningLeftFootFront.Add(new PartPosture(abdomen, 0));
            step2_runningLeftFootFront.Add(new PartPosture(chest, -5,0,4));
            step2_runningLeftFootFront.Add(new PartPosture(head, -5,0,2));
            step2_runningLeftFootFront.Add(new PartPosture(handRight1, -20));
            step2_runningLeftFootFront.Add(new PartPosture(handRight2, 30));
            step2_runningLeftFootFront.Add(new PartPosture(handRight3, -35));
            step2_runningLeftFootFront.Add(new PartPosture(handLeft1, 70));
            step2_runningLeftFootFront.Add(new PartPosture(handLeft2, -30));
            step2_runningLeftFootFront.Add(new PartPosture(handLeft3, -10));
            step2_runningLeftFootFront.Add(new PartPosture(javelin, 0));
            step2_runningLeftFootFront.Add(new PartPosture(groin, 0));
            step2_runningLeftFootFront.Add(new PartPosture(footLeft1, -35));
            step2_runningLeftFootFront.Add(new PartPosture(footLeft2, 25));
            step2_runningLeftFootFront.Add(new PartPosture(shoeLeft, 0));
            step2_runningLeftFootFront.Add(new PartPosture(footRight1, 40));
            step2_runningLeftFootFront.Add(new PartPosture(footRight2, 40));
            step2_runningLeftFootFront.Add(new PartPosture(shoeRight, 20));

            dataManager.postures.Add(step2_runningLeftFootFront);

            #endregion

            #region step2_runningLeftFootMiddle

            step2_runningLeftFootMiddle = new Posture("step2_runningLeftFootMiddle");

            // Unlike the plain running set, the step2 left-foot postures lean the torso backwards:
            // abdomen -2.5 and -5, chest -7.5 and -10.
            step2_runningLeftFootMiddle.Add(new PartPosture(abdomen, -2.5f));
            step2_runningLeftFootMiddle.Add(new PartPosture(chest, -7.5f,0,2));
            step2_runningLeftFootMiddle.Add(new PartPosture(head, -7.5f,0,2));
            step2_runningLeftFootMiddle.Add(new PartPosture(handRight1, -20));
            step2_runningLeftFootMiddle.Add(new PartPosture(handRight2, 30));
            step2_runningLeftFootMiddle.Add(new PartPosture(handRight3, -35));
            step2_runningLeftFootMiddle.Add(new PartPosture(handLeft1, 70));
            step2_runningLeftFootMiddle.Add(new PartPosture(handLeft2, -30));
            step2_runningLeftFootMiddle.Add(new PartPosture(handLeft3, -10));
            step2_runningLeftFootMiddle.Add(new PartPosture(javelin, 0));
            step2_runningLeftFootMiddle.Add(new PartPosture(groin, 0));
            step2_runningLeftFootMiddle.Add(new PartPosture(footLeft1, -15));
            step2_runningLeftFootMiddle.Add(new PartPosture(footLeft2, 35));
            step2_runningLeftFootMiddle.Add(new PartPosture(shoeLeft, -20));
            step2_runningLeftFootMiddle.Add(new PartPosture(footRight1, -10));
            step2_runningLeftFootMiddle.Add(new PartPosture(footRight2, 110));
            step2_runningLeftFootMiddle.Add(new PartPosture(shoeRight, 10));

            dataManager.postures.Add(step2_runningLeftFootMiddle);

            #endregion

            #region step2_runningLeftFootBehind

            step2_runningLeftFootBehind = new Posture("step2_runningLeftFootBehind");

            step2_runningLeftFootBehind.Add(new PartPosture(abdomen, -5));
            step2_runningLeftFootBehind.Add(new PartPosture(chest, -10));
            step2_runningLeftFootBehind.Add(new PartPosture(head, 0));
            step2_runningLeftFootBehind.Add(new PartPosture(handRight1, -20));
            step2_runningLeftFootBehind.Add(new PartPosture(handRight2, 30));
            step2_runningLeftFootBehind.Add(new PartPosture(handRight3, -35));
            step2_runningLeftFootBehind.Add(new PartPosture(handLeft1, 70));
            step2_runningLeftFootBehind.Add(new PartPosture(handLeft2, -30));
            step2_runningLeftFootBehind.Add(new PartPosture(handLeft3, -10));
            step2_runningLeftFootBehind.Add(new PartPosture(javelin, 0));
            step2_runningLeftFootBehind.Add(new PartPosture(groin, 0));
            step2_runningLeftFootBehind.Add(new PartPosture(footRight1, -20));
            step2_runningLeftFootBehind.Add(new PartPosture(footRight2, 60));
            step2_runningLeftFootBehind.Add(new PartPosture(shoeRight, -35));
            step2_runningLeftFootBehind.Add(new PartPosture(footLeft1, 40));
            step2_runningLeftFootBehind.Add(new PartPosture(footLeft2, 0));
            step2_runningLeftFootBehind.Add(new PartPosture(shoeLeft, -20));

            dataManager.postures.Add(step2_runningLeftFootBehind);

            #endregion

            #region step2_jump

            // The left upper arm drops from 70 to 35 here, while the right arm keeps the step2
            // values.
            step2_jump = new Posture("step2_jump");

            step2_jump.Add(new PartPosture(abdomen, -10));
            step2_jump.Add(new PartPosture(chest, -15));
            step2_jump.Add(new PartPosture(head, 0));
            step2_jump.Add(new PartPosture(handRight1, -20));
            step2_jump.Add(new PartPosture(handRight2, 30));
            step2_jump.Add(new PartPosture(handRight3, -35));
            step2_jump.Add(new PartPosture(handLeft1, 35));
            step2_jump.Add(new PartPosture(handLeft2, -30));
            step2_jump.Add(new PartPosture(handLeft3, -10));
            step2_jump.Add(new PartPosture(javelin, 0));
            step2_jump.Add(new PartPosture(groin, 0));
            step2_jump.Add(new PartPosture(footRight1, -35));
            step2_jump.Add(new PartPosture(footRight2, 30));
            step2_jump.Add(new PartPosture(shoeRight, -35));
            step2_jump.Add(new PartPosture(footLeft1, 30));
            step2_jump.Add(new PartPosture(footLeft2, 30));
            step2_jump.Add(new PartPosture(shoeLeft, 0));

            dataManager.postures.Add(step2_jump);

            #endregion

            #region step3_throwingRightFootFront

            // Torso leans back further (chest -20 to -30) while the right arm holds -10, 20, -25
            // through all four step3 run-up postures.
            step3_throwingRightFootFront = new Posture("step3_throwingRightFootFront");

            step3_throwingRightFootFront.Add(new PartPosture(abdomen, -15));
            step3_throwingRightFootFront.Add(new PartPosture(chest, -20,0,4));
            step3_throwingRightFootFront.Add(new PartPosture(head, 5,0,2));
            step3_throwingRightFootFront.Add(new PartPosture(handRight1, -10));
            step3_throwingRightFootFront.Add(new PartPosture(handRight2, 20));
            step3_throwingRightFootFront.Add(new PartPosture(handRight3, -25));
            step3_throwingRightFootFront.Add(new PartPosture(handLeft1, 0));
            step3_throwingRightFootFront.Add(new PartPosture(handLeft2, -30));
            step3_throwingRightFootFront.Add(new PartPosture(handLeft3, -10));
            step3_throwingRightFootFront.Add(new PartPosture(javelin, 0));
            step3_throwingRightFootFront.Add(new PartPosture(groin, -5));
            step3_throwingRightFootFront.Add(new PartPosture(footLeft1, -10));
            step3_throwingRightFootFront.Add(new PartPosture(footLeft2, 50));
            step3_throwingRightFootFront.Add(new PartPosture(shoeLeft, 0));
            step3_throwingRightFootFront.Add(new PartPosture(footRight1, 0));
            step3_throwingRightFootFront.Add(new PartPosture(footRight2, 10));
            step3_throwingRightFootFront.Add(new PartPosture(shoeRight, 10));

            dataManager.postures.Add(step3_throwingRightFootFront);

            #endregion

            #region step3_throwingRightFootMiddle

            step3_throwingRightFootMiddle = new Posture("step3_throwingRightFootMiddle");

            step3_throwingRightFootMiddle.Add(new PartPosture(abdomen, -17.5f));
            step3_throwingRightFootMiddle.Add(new PartPosture(chest, -22.5f,0,4));
            step3_throwingRightFootMiddle.Add(new PartPosture(head, 5,0,2));
            step3_throwingRightFootMiddle.Add(new PartPosture(handRight1, -10));
            step3_throwingRightFootMiddle.Add(new PartPosture(handRight2, 20));
            step3_throwingRightFootMiddle.Add(new PartPosture(handRight3, -25));
            step3_throwingRightFootMiddle.Add(new PartPosture(handLeft1, 0));
            step3_throwingRightFootMiddle.Add(new PartPosture(handLeft2, -30));
            step3_throwingRightFootMiddle.Add(new PartPosture(handLeft3, -10));
            step3_throwingRightFootMiddle.Add(new PartPosture(javelin, 0));
            step3_throwingRightFootMiddle.Add(new PartPosture(groin, -5));
            step3_throwingRightFootMiddle.Add(new PartPosture(footLeft1, -30));
            step3_throwingRightFootMiddle.Add(new PartPosture(footLeft2, 10));
            step3_throwingRightFootMiddle.Add(new PartPosture(shoeLeft, 0));
            step3_throwingRightFootMiddle.Add(new PartPosture(footRight1, 10));
            step3_throwingRightFootMiddle.Add(new PartPosture(footRight2, 30));
            step3_throwingRightFootMiddle.Add(new PartPosture(shoeRight, -10));

            dataManager.postures.Add(step3_throwingRightFootMiddle);

            #endregion

            #region step3_throwingRightFootBehind

            step3_throwingRightFootBehind = new Posture("step3_throwingRightFootBehind");

            step3_throwingRightFootBehind.Add(new PartPosture(abdomen, -10));
            step3_throwingRightFootBehind.Add(new PartPosture(chest, -10,0,4));
            step3_throwingRightFootBehind.Add(new PartPosture(head, 5,0,2));
            step3_throwingRightFootBehind.Add(new PartPosture(handRight1, -10));
            step3_throwingRightFootBehind.Add(new PartPosture(handRight2, 20));
            step3_throwingRightFootBehind.Add(new PartPosture(handRight3, -25));
            step3_throwingRightFootBehind.Add(new PartPosture(handLeft1, 45));
            step3_throwingRightFootBehind.Add(new PartPosture(handLeft2, -30));
            step3_throwingRightFootBehind.Add(new PartPosture(handLeft3, -10));
            step3_throwingRightFootBehind.Add(new PartPosture(javelin, 0));
            step3_throwingRightFootBehind.Add(new PartPosture(groin, 0));
            step3_throwingRightFootBehind.Add(new PartPosture(footLeft1, -40));
            step3_throwingRightFootBehind.Add(new PartPosture(footLeft2, 0));
            step3_throwingRightFootBehind.Add(new PartPosture(shoeLeft, 30));
            step3_throwingRightFootBehind.Add(new PartPosture(footRight1, 40));
            step3_throwingRightFootBehind.Add(new PartPosture(footRight2, 40));
            step3_throwingRightFootBehind.Add(new PartPosture(shoeRight, -10));

            dataManager.postures.Add(step3_throwingRightFootBehind);

            #endregion

            #region step3_throwingLeftFootDown

            // Apart from the extra pair of values on chest and head and a head angle of 5, this
            // posture has the same angles as currentPosture's starting values.
            step3_throwingLeftFootDown = new Posture("step3_throwingLeftFootDown");

            step3_throwingLeftFootDown.Add(new PartPosture(abdomen, -10));
            step3_throwingLeftFootDown.Add(new PartPosture(chest, -30,0,4));
            step3_throwingLeftFootDown.Add(new PartPosture(head, 5,0,2));
            step3_throwingLeftFootDown.Add(new PartPosture(handRight1, -10));
            step3_throwingLeftFootDown.Add(new PartPosture(handRight2, 20));
            step3_throwingLeftFootDown.Add(new PartPosture(handRight3, -25));
            step3_throwingLeftFootDown.Add(new PartPosture(handLeft1, 20));
            step3_throwingLeftFootDown.Add(new PartPosture(handLeft2, -20));
            step3_throwingLeftFootDown.Add(new PartPosture(handLeft3, -10));
            step3_throwingLeftFootDown.Add(new PartPosture(javelin, 0));
            step3_throwingLeftFootDown.Add(new PartPosture(groin, 10));
            step3_throwingLeftFootDown.Add(new PartPosture(footLeft1, -30));
            step3_throwingLeftFootDown.Add(new PartPosture(footLeft2, 10));
            step3_throwingLeftFootDown.Add(new PartPosture(shoeLeft, 20));
            step3_throwingLeftFootDown.Add(new PartPosture(footRight1, 20));
            step3_throwingLeftFootDown.Add(new PartPosture(footRight2, 20));
            step3_throwingLeftFootDown.Add(new PartPosture(shoeRight, 10));

            dataManager.postures.Add(step3_throwingLeftFootDown);

            #endregion

            #region step3_throw

            // Release pose: the abdomen flips from a backward lean to 30, the right upper arm
            // swings to 40 and the right palm to -160, while the javelin stays at 0 relative to
            // the palm.
            step3_throw = new Posture("step3_throw");

            step3_throw.Add(new PartPosture(abdomen, 30));
            step3_throw.Add(new PartPosture(chest, 10,0,4));
            step3_throw.Add(new PartPosture(head, -50,0,2));
            step3_throw.Add(new PartPosture(handRight1, 40));
            step3_throw.Add(new PartPosture(handRight2, 0));
            step3_throw.Add(new PartPosture(handRight3, -160));
            step3_throw.Add(new PartPosture(handLeft1, 90));
            step3_throw.Add(new PartPosture(handLeft2, -30));
            step3_throw.Add(new PartPosture(handLeft3, -10));
            step3_throw.Add(new PartPosture(javelin, 0));
            step3_throw.Add(new PartPosture(groin, 0));
            step3_throw.Add(new PartPosture(footLeft1, 0));
            step3_throw.Add(new PartPosture(footLeft2, 0));
            step3_throw.Add(new PartPosture(shoeLeft, -20));
            step3_throw.Add(new PartPosture(footRight1, 40));
            step3_throw.Add(new PartPosture(footRight2, 40));
            step3_throw.Add(new PartPosture(shoeRight, -10));

            dataManager.postures.Add(step3_throw);

            #endregion

            #region step3_afterThrow1

            // After release, the javelin angle becomes -165 relative to the palm. handRight1
            // continues from 40 to 155 here and 205 in step3_afterThrow2, so blending these keeps
            // the arm swinging forward.
            step3_afterThrow1 = new Posture("step3_afterThrow1");

            step3_afterThrow1.Add(new PartPosture(abdomen, 30));
            step3_afterThrow1.Add(new PartPosture(chest, 10, 0, 4));
            step3_afterThrow1.Add(new PartPosture(head, -50,5,0));
            step3_afterThrow1.Add(new PartPosture(handRight1, 155));
            step3_afterThrow1.Add(new PartPosture(handRight2, 0));
            step3_afterThrow1.Add(new PartPosture(handRight3, 0));
            step3_afterThrow1.Add(new PartPosture(handLeft1, 90));
            step3_afterThrow1.Add(new PartPosture(handLeft2, -30));
            step3_afterThrow1.Add(new PartPosture(handLeft3, -10));
            // Because the javelin is a child of the palm, this angle is added on top of the whole
            // right arm's rotation.
            step3_afterThrow1.Add(new PartPosture(javelin, -165));
            step3_afterThrow1.Add(new PartPosture(groin, 0));
            step3_afterThrow1.Add(new PartPosture(footLeft1, 20));
            step3_afterThrow1.Add(new PartPosture(footLeft2, 20));
            step3_afterThrow1.Add(new PartPosture(shoeLeft, -20));
            step3_afterThrow1.Add(new PartPosture(footRight1, 0));
            step3_afterThrow1.Add(new PartPosture(footRight2, 40));
            step3_afterThrow1.Add(new PartPosture(shoeRight, -10));

            dataManager.postures.Add(step3_afterThrow1);

            #endregion

            #region step3_afterThrow2

            // Differs from step3_afterThrow1 only in the right upper arm and the legs, so blending
            // between the two moves just those parts.
            step3_afterThrow2 = new Posture("step3_afterThrow2");

            step3_afterThrow2.Add(new PartPosture(abdomen, 30));
            step3_afterThrow2.Add(new PartPosture(chest, 10, 0, 4));
            step3_afterThrow2.Add(new PartPosture(head, -50,5,0));
            step3_afterThrow2.Add(new PartPosture(handRight1, 205));
            step3_afterThrow2.Add(new PartPosture(handRight2, 0));
            step3_afterThrow2.Add(new PartPosture(handRight3, 0));
            step3_afterThrow2.Add(new PartPosture(handLeft1, 90));
            step3_afterThrow2.Add(new PartPosture(handLeft2, -30));
            step3_afterThrow2.Add(new PartPosture(handLeft3, -10));
            step3_afterThrow2.Add(new PartPosture(javelin, -165));
            step3_afterThrow2.Add(new PartPosture(groin, 0));
            step3_afterThrow2.Add(new PartPosture(footLeft1, 40));
            step3_afterThrow2.Add(new PartPosture(footLeft2, 40));
            step3_afterThrow2.Add(new PartPosture(shoeLeft, -20));
            // The right thigh goes from 0 to -60 here, the largest leg swing between the two
            // follow-through postures.
            step3_afterThrow2.Add(new PartPosture(footRight1, -60));
            step3_afterThrow2.Add(new PartPosture(footRight2, 20));
            step3_afterThrow2.Add(new PartPosture(shoeRight, 10));

            dataManager.postures.Add(step3_afterThrow2);

            #endregion

            #endregion
        }

        /// <summary>
        /// Only removes the javelin from the draw list. The javelin part and its markers stay in
        /// the tree and keep being posed. Init undoes this.
        /// </summary>
        public void HideJavelin()
        {
            hideJavelin = true;
        }

        /// <summary>
        /// Reads the same flag that GetDrawList checks, so it is true exactly when the javelin is
        /// left out of the draw list.
        /// </summary>
        public bool IsJavelinHidden()
        {
            return hideJavelin;
        }

        /// <summary>
        /// Builds a new list on each call. While drawCurrentCompetitor is true, it first restyles
        /// the figure from the current competitor, which creates new head, javelin and logo Sprite
        /// objects on every call.
        /// </summary>
        public override List<Part2D> GetDrawList()
        {
            if (drawCurrentCompetitor)
            {
                // The competitor is fetched fresh on each call, so a change of current competitor
                // shows on the next call without any other step.
                DataManager dataManager = DataManager.GetInstance();

                Athlete player = dataManager.athletes.GetCurrentCompetitor();

                this.SetAthlete(player);
            }

            // A new list is returned each time, so callers may change it without affecting the
            // figure.
            List<Part2D> listToReturn = new List<Part2D>();

            #region drawlist format

            // The list's order is fixed: left arm, left leg, groin, right leg, torso and head,
            // right arm, logo, javelin, and finally the right palm.
            listToReturn.Add(handLeft1);
            listToReturn.Add(handLeft2);
            listToReturn.Add(handLeft3);
            // Shoes come before their thighs and shins in the list, although they are the shins'
            // children in the tree; the list order is independent of the tree.
            listToReturn.Add(shoeLeft);
            listToReturn.Add(footLeft1);
            listToReturn.Add(footLeft2);
            listToReturn.Add(groin);
            listToReturn.Add(shoeRight);
            listToReturn.Add(footRight1);
            listToReturn.Add(footRight2);
            listToReturn.Add(abdomen);
            listToReturn.Add(chest);
            listToReturn.Add(head);
            listToReturn.Add(handRight1);
            listToReturn.Add(handRight2);
            // chestLogo is included even while its sprite list is still empty, before any
            // SetChestLogo call.
            listToReturn.Add(chestLogo);
            // When shown, the javelin is placed after the logo and before the right palm.
            // javelinTip, javelinTail and world are never added.
            if (!hideJavelin) listToReturn.Add(javelin);
            // The right palm is the last entry, after the javelin.
            listToReturn.Add(handRight3);

            #endregion

            return listToReturn;
        }
    }
}
