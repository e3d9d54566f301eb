/*
 * Runs a timed audiovisual sequence. Update sums elapsed seconds in sceneTimer, and most timing
 * keys off it: the scene switches at 14.5 and 18.5 s, stars accumulate from 50 s, two end texts
 * fade in and out from 65 s, the screen fades to black from 103 s and the game exits after 108 s.
 * Draw reads this state and keeps its own baseTime, which flashes the background white at fixed
 * intervals. Each flash also sends 26 UDP datagrams whose last three bytes follow alphaFinal.
 */
using System;
using System.Collections.Generic;
using System.Net.Mime;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using System.Net.Sockets;
using Microsoft.Xna.Framework.Input;

namespace Soviet
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Main : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        GraphicsDevice device;
        SpriteBatch spriteBatch;
        private Song song;
        private UdpClient client = new UdpClient();
        /// <summary>
        /// This single 11-byte datagram is reused for every send. Only bytes 7 to 10 are ever
        /// written, so bytes 0 to 6 stay zero.
        /// </summary>
        private byte[] jono = new byte[11];
        private Texture2D musta, tahti, lenin, loppuTeksti1, loppuTeksti2, instanssiLenin;
        List<Scene> scenes = new List<Scene>();
        List<Vector2> stars = new List<Vector2>();
        Camera camera;
        Scene scene;
        double sceneTimer = 0;
        /// <summary>
        /// scenes[1] takes over after this many seconds and scenes[2] 4 s later. The white-flash
        /// windows in Draw are measured from this value too.
        /// </summary>
        double start = 14.5;
        /// <summary>
        /// Each countdown starts once its text has fully faded in and drops 0.05 per Update. From
        /// 30 it takes 601 updates to go negative and trigger that text's fade-out.
        /// </summary>
        double ootaFeidaus = 30;
        double ootaFeidaus2 = 30;
        double endTimer = double.MaxValue;
        bool loppuTekstit = false;
        float alpha1 = 0;
        float alpha2 = 0;
        float alphaFinal = 0;
        private bool feidaaEka;
        private bool feidaaToka;
        /// <summary>
        /// Summed in Draw and reset to 0 on each flash, so flashes are at least 0.2 s or 0.4 s of
        /// draw time apart.
        /// </summary>
        private double baseTime = 0.4;
        private bool musicStarted;

        public Main()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferredBackBufferWidth = 1280;
            graphics.IsFullScreen = true;
            graphics.ApplyChanges();
            // The aspect ratio is read after ApplyChanges, so it reflects the requested 1280×720
            // back buffer. The camera sits 10 units along +Z, looking at the origin.
            camera = new Camera(new Vector3(0, 0, 10), Vector3.Zero, graphics.GraphicsDevice.Viewport.AspectRatio);

            // UDP Connect only fixes the default destination; no packets are exchanged here.
            // LIGHTS_HOST points it at another light controller.
            client.Connect(Environment.GetEnvironmentVariable("LIGHTS_HOST") ?? "203.0.113.47", 9909);
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            device = graphics.GraphicsDevice;
            song = Content.Load<Song>("red13");
            tahti = Content.Load<Texture2D>("tahti");
            lenin = Content.Load<Texture2D>("tausta");
            instanssiLenin = Content.Load<Texture2D>("instanssiLenin2");
            // Builds a solid black full-screen texture in code. Index i + j*1280 addresses column
            // i of row j, so the loops fill all 921,600 pixels.
            musta = new Texture2D(device, 1280, 720);
            Color[] data = new Color[1280 * 720];
            for (int i = 0; i < 1280; i++)
            {
                for (int j = 0; j < 720; j++)
                {
                    data[i + j * 1280] = Color.Black;
                }
            }
            musta.SetData(data);
            loppuTeksti1 = Content.Load<Texture2D>("endtext");
            loppuTeksti2 = Content.Load<Texture2D>("endtext2");

            spriteBatch = new SpriteBatch(device);
            // The list order matters, because Update switches scenes by index: 0 first, then 1,
            // then 2.
            scenes.Add(new SovietRain(device, tahti));
            scenes.Add(new Leniiin(device, lenin, tahti));
            scenes.Add(new LeninWorks(device, tahti, lenin));
            scene = scenes[0];
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            Random random = new Random();
            // Playback starts on the first Update rather than in LoadContent, so the song begins
            // close to when sceneTimer starts counting.
            if (!musicStarted)
            {
                MediaPlayer.Play(song);
                musicStarted = true;
            }
            if (sceneTimer > start)
            {
                scene = scenes[1];
            }
            // Both checks run on every frame. After 18.5 s both are true and this later assignment
            // wins, leaving scenes[2] in place.
            if (sceneTimer > start + 4)
            {
                scene = scenes[2];
            }
            scene.Update(gameTime);


            // From 50 s on, one star is added per Update whenever sceneTimer % 2 is between 1 and
            // 2. Stars are never removed, so the list only grows. Subtracting half the texture
            // size lets each star's centre fall anywhere on screen.
            if (sceneTimer > 50.0 && sceneTimer % 2 > 1)
                stars.Add(new Vector2((float)random.NextDouble() * 1280 - tahti.Width / 2, (float)random.NextDouble() * 720 - tahti.Height / 2));

            // alpha1 rises by 0.005 per Update, about 200 updates, until it reaches 1. That sets
            // feidaaEka and starts the ootaFeidaus countdown, and once the countdown goes negative
            // alpha1 falls. When alpha1 is at or below 0, alpha2 rises the same way until
            // feidaaToka starts ootaFeidaus2, after which alpha2 falls. Every step is per Update,
            // not per second.
            if(sceneTimer> 65.0)
            {
                if (!feidaaEka)
                { 
                    alpha1 += 0.005f;
                }
                if (ootaFeidaus < 0)
                { 
                    alpha1 -= 0.005f;
                }
                if (alpha1 >= 1)
                { 
                    feidaaEka = true;
                }
                if (ootaFeidaus < 0 && alpha1 <= 0 && !feidaaToka)
                {
                    alpha2 += 0.005f;
                }
                if (alpha2 >= 1)
                { 
                    feidaaToka = true;
                }
                if(ootaFeidaus2 < 0)
                { 
                    alpha2 -= 0.005f;
                }
            }


            // These countdowns run outside the 65-second block, but their flags are only ever set
            // inside it.
            if (feidaaEka)
                ootaFeidaus -= 0.05;
            if (feidaaToka)
                ootaFeidaus2 -= 0.05;

            // alphaFinal climbs 0.005 per Update and is clamped at 1, which keeps the black
            // overlay and the music volume from going past full.
            if(sceneTimer > 103.0)
            {
                alphaFinal += 0.005f;
                if (alphaFinal >= 1)
                    alphaFinal = 1;
            }
            // Exit comes five seconds after the final fade begins.
            if (sceneTimer > 108.0)
            {
                Exit();
            }

            // The timer advances after all the checks, so this frame's decisions use the total as
            // of the previous Update.
            sceneTimer += gameTime.ElapsedGameTime.TotalSeconds;
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {

                //tahti

            if (baseTime >= 0.2 && sceneTimer > start + 1 && sceneTimer < start + 4)
            {
                // Between 15.5 and 18.5 s, a frame on which baseTime has reached 0.2 clears to
                // white and resets baseTime. The result is one white frame roughly every 0.2 s
                // among red ones.
                device.Clear(Color.White);
                baseTime = 0;
                // The first 13 datagrams carry 0 to 12 in byte 7 and (1 − alphaFinal) × 255 in
                // bytes 8 to 10. Before the final fade that value is 255; at alphaFinal 0.5 it is
                // 127.5, which truncates to 127.
                for (int i = 0; i < 13; i++)
                {
                    jono[7] = (byte)i;
                    jono[8] = (byte)((1f - alphaFinal) * 255);
                    jono[9] = (byte)((1f - alphaFinal) * 255);
                    jono[10] = (byte)((1f - alphaFinal) * 255);
                    client.Send(jono, jono.Length);
                }

                // The second 13 datagrams reuse byte 7 the same way but keep only byte 8 at the
                // scaled value, with bytes 9 and 10 set to zero.
                for (int i = 0; i < 13; i++)
                {
                    jono[7] = (byte)i;
                    jono[8] = (byte)((1f - alphaFinal) * 255);
                    jono[9] = 0;
                    jono[10] = 0;
                    client.Send(jono, jono.Length);
                }
            }
            else
            {
                // Outside the flash window, including before 15.5 s, every frame clears to red.
                device.Clear(Color.Red);
            }
            //leenin  
            if (baseTime >= 0.4 && sceneTimer > start + 4)
            {
                // After 18.5 s the same flash and datagrams repeat at the slower 0.4 s interval.
                // The red clear above has already run on this frame, and this white clear
                // overwrites it.
                device.Clear(Color.White);
                baseTime = 0;
                for (int i = 0; i < 13; i++)
                {
                    jono[7] = (byte)i;
                    jono[8] = (byte)((1f - alphaFinal) * 255);
                    jono[9] = (byte)((1f - alphaFinal) * 255);
                    jono[10] = (byte)((1f - alphaFinal) * 255);
                    client.Send(jono, jono.Length);
                }

                for (int i = 0; i < 13; i++)
                {
                    jono[7] = (byte)i;
                    jono[8] = (byte)((1f - alphaFinal) * 255);
                    jono[9] = 0;
                    jono[10] = 0;
                    client.Send(jono, jono.Length);
                }
            }
            else if (sceneTimer > start + 4)
            {
                device.Clear(Color.Red);
            }
            // The scene draws after the clear and before the sprite layers, so stars, end texts
            // and the black overlay all appear on top of it.
            scene.Draw(gameTime, camera);
            spriteBatch.Begin();
            for (int i = 0; i < stars.Count; i++)
            {
                spriteBatch.Draw(tahti, stars[i], Color.White);
            }
            spriteBatch.End();
            // Non-premultiplied blending lets each tint's alpha act as plain opacity for the end
            // texts. Both texts are centred on (640, 360), the middle of the 1280×720 screen.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.LinearClamp, DepthStencilState.DepthRead, RasterizerState.CullNone);
            spriteBatch.Draw(loppuTeksti2, new Vector2(640 - loppuTeksti2.Width / 2, 360 - loppuTeksti2.Height / 2), new Color(255, 255, 255, alpha2));
            // loppuTeksti1 is drawn last, so it sits above loppuTeksti2 whenever both are visible.
            spriteBatch.Draw(loppuTeksti1, new Vector2(640 - loppuTeksti1.Width / 2, 360 - loppuTeksti1.Height / 2), new Color(255, 255, 255, alpha1));
            spriteBatch.End();
            spriteBatch.Begin();
            if (sceneTimer > 102.2)
            {
                // The origin is set to the texture centre, so the image sits centred on screen and
                // the threefold scale grows it evenly outward.
                spriteBatch.Draw(instanssiLenin, new Vector2(640, 360), null, Color.White, 0, new Vector2(instanssiLenin.Width / 2, instanssiLenin.Height / 2), 3, SpriteEffects.None, 1.0f);
            }
            if (sceneTimer > 103.0)
            {
                // The black overlay's tint alpha follows alphaFinal, so the frame darkens to full
                // black as alphaFinal reaches 1, and the music volume falls by the same amount.
                spriteBatch.Draw(musta, new Rectangle(0, 0, 1280, 720), new Color(255, 255, 255, alphaFinal));
                MediaPlayer.Volume = 1 - alphaFinal;
            }
            spriteBatch.End();

            // baseTime grows by draw time, separately from sceneTimer, which is summed in Update.
            baseTime += gameTime.ElapsedGameTime.TotalSeconds;
            base.Draw(gameTime);
        }
    }
}
