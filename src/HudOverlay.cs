/*
 * Draws a heads-up display for up to four players: a health panel with hull and shield bars, atom
 * particle emitters, a streak counter, a score and kill panel, and a multiplier badge. LoadContent
 * must run first. It loads the textures and font, fixes one screen position per element for each
 * of four player slots (index 0 to 3 for players 1 to 4), and keeps references to the
 * InGameScreen's four Player objects. Update is meant to run once per frame: it reads each active
 * player's state, feeds atom particles into the shared static particle system, and moves the
 * displayed score and kill counts toward the real ones. Draw then renders, in a single sprite
 * batch, the panels of players who are in the game and alive, using those displayed counts.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace IronCore4Player
{
    public class HudOverlay
    {
	GraphicsDeviceManager graphics;

	//health & shield bar
	Texture2D HudIcon;
	/// <summary>
	/// One entry per player slot. The bottom panels sit 250 pixels apart horizontally, and all
	/// these positions are fixed pixel constants that do not follow the back buffer size.
	/// </summary>
	Vector2[] hudIconPositions;
        Texture2D shieldBar;
	Vector2[] shieldBarPositions;
	Texture2D hullBar;
	Vector2[] hullBarPositions;

	//streaks & multiplier
	Texture2D streak;
	Vector2[] streakPositions;
	/// <summary>
	/// Streak copied straight from the player on each Update; unlike score and kills it is shown
	/// with no catch-up.
	/// </summary>
	int player1streak = 0;
	int player2streak = 0;
	int player3streak = 0;
	int player4streak = 0;
	Texture2D xTwo;
	Texture2D xThree;
	Texture2D xFour;
	Texture2D xFive;
	Vector2[] multiplierPositions;

	//scoring & killing
	Texture2D score_killSprite;
	Vector2[] score_killSpritePositions;
	Vector2[] scoreStringPositions;
	Vector2[] killStringPositions;
	
	/// <summary>
	/// Displayed score and kill counts, which can lag behind Player.score and Player.kills. Update
	/// only ever raises them step by step toward the real values and never lowers them.
	/// </summary>
	int player1Score = 0;
	int player1Kills = 0;
	int player2Score = 0;
	int player2Kills = 0;
	int player3Score = 0;
	int player3Kills = 0;
	int player4Score = 0;
	int player4Kills = 0;

	//atom particle positioning
	Vector2[] bluePositions;
	Vector2[] yellowPositions;
	Vector2[] redPositions;
	Vector2[] greenPositions;

	//player access
	Player player1;
	Player player2;
	Player player3;
	Player player4;

	//scalable text
	SpriteFont font32;

	public HudOverlay(GraphicsDeviceManager graphics) {
	    this.graphics = graphics;
	}

	/// <summary>
	/// Must be called before Update or Draw, since both index the position arrays and read the
	/// player fields set here. It also resets every displayed counter to zero, so calling it again
	/// restarts the count-up from zero.
	/// </summary>
	public void LoadContent(Game Game, InGameScreen inGameScreen) {
	    this.font32 = Game.Content.Load<SpriteFont>("Fonts/font32");

	    //player access
	    this.player1 = inGameScreen.player1;
	    this.player2 = inGameScreen.player2;
	    this.player3 = inGameScreen.player3;
	    this.player4 = inGameScreen.player4;

	    //health full icon
	    this.HudIcon = Game.Content.Load<Texture2D>("Hud/playerHud");
	    //hudIconPositions not coded to resolution change
	    this.hudIconPositions = new Vector2[4];
	    this.hudIconPositions[0] = new Vector2(180, 552);
	    this.hudIconPositions[1] = new Vector2(430, 552);
	    this.hudIconPositions[2] = new Vector2(680, 552);
	    this.hudIconPositions[3] = new Vector2(930, 552);

	    //hull health bar
	    this.hullBar = Game.Content.Load<Texture2D>("Hud/redBar");
	    //hullBarPositions not coded to resolution change
	    this.hullBarPositions = new Vector2[4];
	    this.hullBarPositions[0] = new Vector2(186, 587);
	    this.hullBarPositions[1] = new Vector2(437, 587);
	    this.hullBarPositions[2] = new Vector2(687, 587);
	    this.hullBarPositions[3] = new Vector2(937, 587);

	    //shield health bar
	    this.shieldBar = Game.Content.Load<Texture2D>("Hud/blueBar");
	    //shieldBarPositions not coded to resolution change
	    this.shieldBarPositions = new Vector2[4];
	    this.shieldBarPositions[0] = new Vector2(186, 606);
	    this.shieldBarPositions[1] = new Vector2(437, 606);
	    this.shieldBarPositions[2] = new Vector2(687, 606);
	    this.shieldBarPositions[3] = new Vector2(937, 606);

	    //score & kill background sprite
	    this.score_killSprite = Game.Content.Load<Texture2D>("Hud/scoreKill");
	    // The score and kill backgrounds run along the top of the screen 256 pixels apart per
	    // slot, unlike the 250-pixel spacing of the bottom panels.
	    this.score_killSpritePositions = new Vector2[4];
	    this.score_killSpritePositions[0] = new Vector2(128, 72);
	    this.score_killSpritePositions[1] = new Vector2(384, 72);
	    this.score_killSpritePositions[2] = new Vector2(640, 72);
	    this.score_killSpritePositions[3] = new Vector2(896, 72);

	    //score text
	    this.scoreStringPositions = new Vector2[4];
	    // Score and kill numbers start 94 pixels right of their background's left edge, with score
	    // above kills (y 55 and 85).
	    this.scoreStringPositions[0] = new Vector2(222, 55);
	    this.scoreStringPositions[1] = new Vector2(478, 55);
	    this.scoreStringPositions[2] = new Vector2(734, 55);
	    this.scoreStringPositions[3] = new Vector2(990, 55);

	    //kill text
	    this.killStringPositions = new Vector2[4];
	    this.killStringPositions[0] = new Vector2(222, 85);
	    this.killStringPositions[1] = new Vector2(478, 85);
	    this.killStringPositions[2] = new Vector2(734, 85);
	    this.killStringPositions[3] = new Vector2(990, 85);

	    //atoms
	    this.bluePositions = new Vector2[4];
	    this.bluePositions[0] = new Vector2(200,565);
	    this.bluePositions[1] = new Vector2(450, 565);
	    this.bluePositions[2] = new Vector2(700, 565);
	    this.bluePositions[3] = new Vector2(950, 565);

	    this.yellowPositions = new Vector2[4];
	    this.yellowPositions[0] = new Vector2(228, 565);
	    this.yellowPositions[1] = new Vector2(478, 565);
	    this.yellowPositions[2] = new Vector2(728, 565);
	    this.yellowPositions[3] = new Vector2(978, 565);

	    this.redPositions = new Vector2[4];
	    this.redPositions[0] = new Vector2(256, 565);
	    this.redPositions[1] = new Vector2(506, 565);
	    this.redPositions[2] = new Vector2(756, 565);
	    this.redPositions[3] = new Vector2(1006, 565);

	    this.greenPositions = new Vector2[4];
	    this.greenPositions[0] = new Vector2(284, 565);
	    this.greenPositions[1] = new Vector2(534, 565);
	    this.greenPositions[2] = new Vector2(784, 565);
	    this.greenPositions[3] = new Vector2(1034, 565);

	    //streaks
	    this.streakPositions = new Vector2[4];
	    this.streakPositions[0] = new Vector2(233, 625);
	    this.streakPositions[1] = new Vector2(491, 625);
	    this.streakPositions[2] = new Vector2(741, 625);
	    this.streakPositions[3] = new Vector2(991, 625);
	    this.streak = Game.Content.Load<Texture2D>("Hud/streak");
	    this.player1streak = 0;
	    this.player2streak = 0;
	    this.player3streak = 0;
	    this.player4streak = 0;

	    //multipliers
	    this.xTwo = Game.Content.Load<Texture2D>("Hud/x2multi");
	    this.xThree = Game.Content.Load<Texture2D>("Hud/x3multi");
	    this.xFour = Game.Content.Load<Texture2D>("Hud/x4multi");
	    this.xFive = Game.Content.Load<Texture2D>("Hud/x5multi");
	    
	    // Multiplier badges overlap the left end of each top score panel.
	    this.multiplierPositions = new Vector2[4];
	    this.multiplierPositions[0] = new Vector2(130, 51);
	    this.multiplierPositions[1] = new Vector2(386, 51);
	    this.multiplierPositions[2] = new Vector2(640, 51);
	    this.multiplierPositions[3] = new Vector2(899, 51);

	    this.player1Score = 0;
	    this.player2Score = 0;
	    this.player3Score = 0;
	    this.player4Score = 0;
	    
	    this.player1Kills = 0;
	    this.player2Kills = 0;
	    this.player3Kills = 0;
	    this.player4Kills = 0;
	}

	/// <summary>
	/// Only slots whose PlayerSetupScreen flag is set are touched, so an absent player's Player
	/// object is never read. A dead player who is still in the game keeps spawning atoms and
	/// counting up here, though Draw hides their panel.
	/// </summary>
	public void Update(GameTime gameTime) {


	    //1
	    if (PlayerSetupScreen.player1_InGame) {
		    if (player1.bluePts > 0)
		    {
			// Particles are added on every Update while the player holds more than zero points of
			// that colour, so the emitter runs continuously rather than once per point gained. At
			// zero or below nothing is added.
			InGameScreen.particleSys.BlueAtoms.AddParticles(bluePositions[0]);
		    }
		    if (player1.yellowPts > 0)
		    {
			InGameScreen.particleSys.YellowAtoms.AddParticles(yellowPositions[0]);
		    }
		    if (player1.redPts > 0)
		    {
			InGameScreen.particleSys.RedAtoms.AddParticles(redPositions[0]);
		    }
		    if (player1.greenPts > 0)
		    {
			InGameScreen.particleSys.GreenAtoms.AddParticles(greenPositions[0]);
		    }
		    
		    // Catch-up never overshoots, because each jump is taken only while the real score is
		    // still beyond it. Example: shown 0, real 250: +1 gives 1, then 250 > 11 gives 11,
		    // then 250 > 111 gives 111. The next call gives 122 then 222, the next 233, the next
		    // 244, then single steps to 250. If the real score drops below the shown one, the
		    // shown value stays where it is.
		    if (player1.score > player1Score)
		    {
			player1Score++;
			if (player1.score > player1Score + 10)
			{
			    player1Score = player1Score + 10;
			}
			if (player1.score > player1Score + 100)
			{
			    player1Score = player1Score + 100;
			}
		    }
		    // Kills catch up by only one per Update, so a jump of several kills appears over that
		    // many calls.
		    if (player1.kills > player1Kills)
		    {
			player1Kills++;
		    }
		    
		    // The streak is not smoothed; it tracks the player's current value, including drops
		    // back to zero.
		    player1streak = player1.streak;
	    }
	    
	    //2
	    if (PlayerSetupScreen.player2_InGame){
		    // Same steps as player 1, using slot index 1 of each position array.
		    if (player2.bluePts > 0)
		    {
			InGameScreen.particleSys.BlueAtoms.AddParticles(bluePositions[1]);
		    }
		    if (player2.yellowPts > 0)
		    {
			InGameScreen.particleSys.YellowAtoms.AddParticles(yellowPositions[1]);
		    }
		    if (player2.redPts > 0)
		    {
			InGameScreen.particleSys.RedAtoms.AddParticles(redPositions[1]);
		    }
		    if (player2.greenPts > 0)
		    {
			InGameScreen.particleSys.GreenAtoms.AddParticles(greenPositions[1]);
		    }
		    if (player2.score > player2Score)
		    {
			player2Score ++;
			if (player2.score > player2Score + 10)
			{
			    player2Score = player2Score + 10;
			}
			if (player2.score > player2Score + 100)
			{
			    player2Score = player2Score + 100;
			}
		    }
		    if (player2.kills > player2Kills)
		    {
			player2Kills ++;
		    }
		    
		    player2streak = player2.streak;
	    }	    
	    //3
	    if (PlayerSetupScreen.player3_InGame)
	    {
		// Slot index 2; same logic as the other players.
		if (player3.bluePts > 0)
		    {
			InGameScreen.particleSys.BlueAtoms.AddParticles(bluePositions[2]);
		    }
		    if (player3.yellowPts > 0)
		    {
			InGameScreen.particleSys.YellowAtoms.AddParticles(yellowPositions[2]);
		    }
		    if (player3.redPts > 0)
		    {
			InGameScreen.particleSys.RedAtoms.AddParticles(redPositions[2]);
		    }
		    if (player3.greenPts > 0)
		    {
			InGameScreen.particleSys.GreenAtoms.AddParticles(greenPositions[2]);
		    }
		    if (player3.score > player3Score)
		    {
			player3Score ++;
			if (player3.score > player3Score + 10)
			{
			    player3Score = player3Score + 10;
			}
			if (player3.score > player3Score + 100)
			{
			    player3Score = player3Score + 100;
			}
		    }
		    if (player3.kills > player3Kills)
		    {
			player3Kills ++;
		    }
		    
		    player3streak = player3.streak;
	    }
	    //4
	    if (PlayerSetupScreen.player4_InGame)
	    {
		// Slot index 3; same logic as the other players.
		if (player4.bluePts > 0)
		    {
			InGameScreen.particleSys.BlueAtoms.AddParticles(bluePositions[3]);
		    }
		    if (player4.yellowPts > 0)
		    {
			InGameScreen.particleSys.YellowAtoms.AddParticles(yellowPositions[3]);
		    }
		    if (player4.redPts > 0)
		    {
			InGameScreen.particleSys.RedAtoms.AddParticles(redPositions[3]);
		    }
		    if (player4.greenPts > 0)
		    {
			InGameScreen.particleSys.GreenAtoms.AddParticles(greenPositions[3]);
		    }
		    if (player4.score > player4Score)
		    {
			player4Score ++;
			if (player4.score > player4Score + 10)
			{
			    player4Score = player4Score + 10;
			}
			if (player4.score > player4Score + 100)
			{
			    player4Score = player4Score + 100;
			}
		    }
		    if (player4.kills > player4Kills)
		    {
			player4Kills ++;
		    }
		    
		    player4streak = player4.streak;
	    }
	}

	

	public void Draw(SpriteBatch spriteBatch) {

	    // Begin with no arguments uses deferred sorting, so sprites stack in call order. Later
	    // draws cover earlier ones, and the layer depth of 1 passed for the streak text does not
	    // change that order.
	    spriteBatch.Begin();

	    // A player who is dead or not in the game gets no panel at all.
	    if (PlayerSetupScreen.player1_InGame && player1.alive)
	    {
	    // player 1 hud area
		spriteBatch.Draw(this.HudIcon, this.hudIconPositions[0], Color.White);
		spriteBatch.Draw(this.score_killSprite, this.score_killSpritePositions[0], Color.White);
		spriteBatch.DrawString(font32, this.player1Score.ToString(), this.scoreStringPositions[0], Color.White);
		spriteBatch.DrawString(font32, this.player1Kills.ToString(), this.killStringPositions[0], Color.White);
		// The bar width is the texture width scaled by hullPts out of 100, and the whole texture
		// is stretched into that rectangle rather than cropped. Example: a 200-pixel texture with
		// hullPts 37 gives 200 * 0.37 = 74 pixels. The cast to int truncates the width.
		spriteBatch.Draw(this.hullBar, new Rectangle((int)this.hullBarPositions[0].X, (int)this.hullBarPositions[0].Y, (int)(this.hullBar.Width*(player1.hullPts / 100.00)), this.hullBar.Height), Color.White);
		// The shield bar uses the same scaling with shieldPts, 19 pixels below the hull bar.
		spriteBatch.Draw(this.shieldBar, new Rectangle((int)this.shieldBarPositions[0].X, (int)this.shieldBarPositions[0].Y, (int)(this.shieldBar.Width *(player1.shieldPts / 100.00)),this.shieldBar.Height), Color.White);
		string player1streakString = player1streak.ToString();
		// Using the measured string width as the origin makes the text's right edge land on the
		// draw position, so numbers of any length are right-aligned.
		Vector2 player1streakOffset = new Vector2(font32.MeasureString(player1streakString).X, 0);
		// Drawn 10 pixels left of the streak icon's x and one icon height (less 3 pixels) above
		// it, so the number sits just above the icon's left edge.
		spriteBatch.DrawString(font32, player1streakString, new Vector2(this.streakPositions[0].X - 10, this.streakPositions[0].Y + 3 - this.streak.Height), Color.White, 0, player1streakOffset,1,SpriteEffects.None,1);
		// Drawn after the number, so the icon covers the text wherever the two overlap.
		spriteBatch.Draw(this.streak, this.streakPositions[0], Color.White);
		DrawMultiplier(spriteBatch, player1, this.multiplierPositions[0]);
	    }
	    
	    // Player 2 panel: identical layout to player 1, using slot index 1.
	    if (PlayerSetupScreen.player2_InGame && player2.alive)
	    {
	    // player 2 hud area
		spriteBatch.Draw(this.HudIcon, this.hudIconPositions[1], Color.White);
		spriteBatch.Draw(this.score_killSprite, this.score_killSpritePositions[1], Color.White);
		spriteBatch.DrawString(font32, this.player2Score.ToString(), this.scoreStringPositions[1], Color.White);
		spriteBatch.DrawString(font32, this.player2Kills.ToString(), this.killStringPositions[1], Color.White);
		spriteBatch.Draw(this.hullBar, new Rectangle((int)this.hullBarPositions[1].X, (int)this.hullBarPositions[1].Y, (int)(this.hullBar.Width * (player2.hullPts / 100.00)),this.hullBar.Height), Color.White);
		spriteBatch.Draw(this.shieldBar, new Rectangle((int)this.shieldBarPositions[1].X, (int)this.shieldBarPositions[1].Y, (int)(this.shieldBar.Width * (player2.shieldPts / 100.00)), this.shieldBar.Height), Color.White);
		string player2streakString = player2streak.ToString();
		Vector2 player2streakOffset = new Vector2(font32.MeasureString(player2streakString).X, 0);
		spriteBatch.DrawString(font32, player2streakString, new Vector2(this.streakPositions[1].X -10, this.streakPositions[1].Y + 3 - this.streak.Height), Color.White, 0, player2streakOffset, 1, SpriteEffects.None, 1);
		spriteBatch.Draw(this.streak, this.streakPositions[1], Color.White);
		DrawMultiplier(spriteBatch, player2, this.multiplierPositions[1]);
	    }

	    // Player 3 panel, slot index 2.
	    if (PlayerSetupScreen.player3_InGame && player3.alive)
	    {
        // player 3 hud area
		spriteBatch.Draw(this.HudIcon, this.hudIconPositions[2], Color.White);
		spriteBatch.Draw(this.score_killSprite, this.score_killSpritePositions[2], Color.White);
		spriteBatch.DrawString(font32, this.player3Score.ToString(), this.scoreStringPositions[2], Color.White);
		spriteBatch.DrawString(font32, this.player3Kills.ToString(), this.killStringPositions[2], Color.White);
		spriteBatch.Draw(this.hullBar, new Rectangle((int)this.hullBarPositions[2].X, (int)this.hullBarPositions[2].Y, (int)(this.hullBar.Width*(player3.hullPts / 100.00)),this.hullBar.Height), Color.White);
		spriteBatch.Draw(this.shieldBar,new Rectangle((int)this.shieldBarPositions[2].X, (int)this.shieldBarPositions[2].Y, (int)(this.shieldBar.Width*(player3.shieldPts / 100.00)),this.shieldBar.Height), Color.White);
		string player3streakString = player3streak.ToString();
		Vector2 player3streakOffset = new Vector2(font32.MeasureString(player3streakString).X, 0);
		spriteBatch.DrawString(font32, player3streakString, new Vector2(this.streakPositions[2].X - 10, this.streakPositions[2].Y + 3 - this.streak.Height), Color.White, 0, player3streakOffset, 1, SpriteEffects.None, 1);
		spriteBatch.Draw(this.streak, this.streakPositions[2], Color.White);
		DrawMultiplier(spriteBatch, player3, this.multiplierPositions[2]);
	    }
	    
	    // Player 4 panel, slot index 3.
	    if (PlayerSetupScreen.player4_InGame && player4.alive)
	    {
        // player 4 hud area
		spriteBatch.Draw(this.HudIcon, this.hudIconPositions[3], Color.White);
		spriteBatch.Draw(this.score_killSprite, this.score_killSpritePositions[3], Color.White);
		spriteBatch.DrawString(font32, this.player4Score.ToString(), this.scoreStringPositions[3], Color.White);
		spriteBatch.DrawString(font32, this.player4Kills.ToString(), this.killStringPositions[3], Color.White);
		spriteBatch.Draw(this.hullBar, new Rectangle((int)this.hullBarPositions[3].X, (int)this.hullBarPositions[3].Y, (int)(this.hullBar.Width*(player4.hullPts / 100.00)),this.hullBar.Height), Color.White);
		spriteBatch.Draw(this.shieldBar, new Rectangle((int)this.shieldBarPositions[3].X, (int)this.shieldBarPositions[3].Y, (int)(this.shieldBar.Width*(player4.shieldPts / 100.00)), this.shieldBar.Height), Color.White);
		string player4streakString = player4streak.ToString();
		Vector2 player4streakOffset = new Vector2(font32.MeasureString(player4streakString).X, 0);
		spriteBatch.DrawString(font32, player4streakString, new Vector2(this.streakPositions[3].X - 10, this.streakPositions[3].Y + 3 - this.streak.Height), Color.White, 0, player4streakOffset, 1, SpriteEffects.None, 1);
		spriteBatch.Draw(this.streak, this.streakPositions[3], Color.White);
		DrawMultiplier(spriteBatch, player4, this.multiplierPositions[3]);
	    }
	    
	    // Closes the single batch opened above. Every HUD sprite is submitted in this one
	    // Begin/End pair per Draw call.
	    spriteBatch.End();
	}

	/// <summary>
	/// Chooses one badge texture by exact match on the player's multiplier. Only values 2 to 5 draw
	/// anything, so a multiplier of 1, or any value above 5, shows no badge.
	/// </summary>
	private void DrawMultiplier(SpriteBatch spriteBatch, Player player, Vector2 position)
	{
	    if(player.multiplier == 2)
	    {
		spriteBatch.Draw(this.xTwo, position, Color.White);
	    }

	    else if(player.multiplier == 3)
	    {
		spriteBatch.Draw(this.xThree, position, Color.White);
	    }
	    
	    else if(player.multiplier == 4)
	    {
		spriteBatch.Draw(this.xFour, position, Color.White);
	    }	   
	    
	    else if(player.multiplier == 5)
	    {
		spriteBatch.Draw(this.xFive, position, Color.White);
	    }
	}
    }
}
