// The match scene "ShootScene", laid out as the editor would hold it, and the prefabs the match uses
// (obstacles, gem, goal animation, pole-hit particle). Art is blank placeholders.
//
// Layout (world units, +z from the ball towards the goal, y up):
// - the goal line is at z = 20: GoalDetermine at (0, 0, 20), 7.32 wide and 2.44 high; posts tagged
//   "Pole" at x = ±3.66, the crossbar (also "Pole") at y = 2.44, the "Net" behind the line, a "Wall"
//   far behind;
// - the ball's spots are on z = 0: x = -6, -3, 3, 6 and, at index 4, the centre spot (0, 0.11, 0),
//   where the ball starts;
// - obstacles (after the tutorial, one each kick) stand on one of three layers between ball and goal:
//   (-1.5, 0, 10), (0, 0, 12), (1.5, 0, 10); their characters are 2 high, and each obstacle carries a gem
//   1.5 to 2 units to its right at y = 1;
// - the camera is behind the ball at (0, 1.2, -4), looking at the goal.
// A swipe (x, y) aims at that point on the goal plane from the goal's centre: (0, 1) scores from the
// centre spot when no obstacle stands in the way, (3.66, 1) hits the right post, (10, 1) is wide.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        public static void BuildShoot()
        {
            // ---- camera ----
            var camera = Build.Go("Main Camera").Add<Camera>();
            camera.transform.position = new Vector3(0, 1.2f, -4);

            var gameplay = Build.Go("Gameplay");

            // ---- environment: the goal (GoalDetermine's frame is 7.32 x 2.44 by default) ----
            var environment = Build.Go("Environment", gameplay.transform);
            var goalGo = Build.Go("Goal", environment.transform);
            goalGo.transform.position = new Vector3(0, 0, 20);
            var goal = goalGo.Add<GoalDetermine>();
            Solid("LeftPost", goalGo.transform, "Pole", new Vector3(-3.66f, 1.22f, 0), new Vector3(0.2f, 2.44f, 0.2f));
            Solid("RightPost", goalGo.transform, "Pole", new Vector3(3.66f, 1.22f, 0), new Vector3(0.2f, 2.44f, 0.2f));
            Solid("Crossbar", goalGo.transform, "Pole", new Vector3(0, 2.44f, 0), new Vector3(7.52f, 0.2f, 0.2f));
            Solid("Net", goalGo.transform, "Net", new Vector3(0, 1.22f, 1.2f), new Vector3(7.32f, 2.44f, 1.6f));
            Solid("Wall", environment.transform, "Wall", new Vector3(0, 3, 32), new Vector3(60, 6, 1));
            var goalSuccessParticles = Build.Go("GoalSuccessParticles", goalGo.transform);
            var rain = Build.Go("RainParticle", gameplay.transform, null, false);

            // ---- the ball and where it stands ----
            var ballAssets = Build.Go("BallAssets", gameplay.transform);
            var positionsGo = Build.Go("BallPositions", gameplay.transform);
            var positions = new List<Transform>();
            foreach (float x in new[] { -6f, -3f, 3f, 6f, 0f })
            {
                var spot = Build.Go(x == 0 ? "CentreSpot" : "Spot" + positions.Count, positionsGo.transform);
                spot.transform.position = new Vector3(x, 0.11f, 0);
                positions.Add(spot.transform);
            }

            var ball = Build.Go("Ball", ballAssets.transform, "Player");
            ball.transform.position = positions[4].position;
            ball.Add<Collider>(c => c.size = new Vector3(0.3f, 0.3f, 0.3f));
            ball.Add<MeshRenderer>(r => r.sharedMaterials = new[] { Build.Material("Ball") });
            var ballTextures = new Texture[10];
            for (int i = 0; i < ballTextures.Length; i++) ballTextures[i] = Build.Texture("Ball" + i);
            ball.Add<BallTexturesHandler>(b => b.AvailableBalls = ballTextures);
            ball.Add<Shoot>(s => s.goal = goal);
            var kickSource = ball.Add<AudioSource>();
            ball.Add<KickAudio>(k =>
            {
                k.kickSfx = new[] { Build.Clip("Kick1", 0.3f), Build.Clip("Kick2", 0.3f) };
                k.GoalSuccessSfx = new[] { Build.Clip("GoalCheer1", 2), Build.Clip("GoalCheer2", 2) };
                k.GoalFailSfx = new[] { Build.Clip("Miss1", 1.5f), Build.Clip("Miss2", 1.5f) };
                k.PoleHitSfx = new[] { Build.Clip("PoleHit", 0.5f) };
                k._audioSource = kickSource;
                k.particleForPoleHit = Prefabs.PoleHitParticle;
            });
            var fireParticles = Build.Go("FireParticles", ball.transform);
            var normalParticles = Build.Go("NormalParticles", ball.transform);
            var ballEffectGo = Build.Go("BallEffect", ball.transform);
            var ballEffectAnimator = ballEffectGo.Add<Animator>();
            var ballEffect = ballEffectGo.Add<BallEffectAnimation>(b =>
            {
                b.anim = ballEffectAnimator;
                b.ballAi = ball.transform;
                b.scale = Vector3.one;
            });

            // ---- the HUD canvas (HUDManager starts inactive: GameplayReferences.Start turns it on) ----
            var hudCanvas = Build.Ui("CanvasHUD", null);
            var goalAnimations = Build.Ui("GoalAnimations", hudCanvas.transform);
            var hudGo = Build.Ui("HUDManager", hudCanvas.transform, null, false);
            var hud = hudGo.AddComponent<HUDManager>();

            var timerText = Build.Text("Timer", hudGo.transform);
            var timerGo = timerText.gameObject;
            var timerScale = Pulse(timerGo, 1.3f, 0.25f);
            timerGo.Add<AudioSource>(s => { s.loop = true; s.clip = Build.Clip("Countdown", 1); });
            var timer = timerGo.Add<HudTimer>(t =>
            {
                t.InvertTimer = true;
                t._timerText = timerText;
                t.alertColor = new Color(1, 0, 0);
                t.normalColor = Color.white;
                t.timerAddColor = new Color(0, 1, 0);
                t.scaleTween = timerScale;
            });

            var goalsText = Build.Text("GoalsCounter", hudGo.transform, "0");
            var coinsText = Build.Text("CoinsCounter", hudGo.transform, "0");
            var coinIcon = Build.Image("CoinIcon", hudGo.transform);
            coinIcon.transform.localPosition = new Vector3(-440, 860, 0);
            var coinScale = Pulse(coinIcon.gameObject, 1.2f, 0.2f);

            var scoreBar = Build.Ui("ScoreBar", hudGo.transform);
            var scoreBarImage = Build.Image("ScoreBarFill", scoreBar.transform);
            scoreBarImage.fillAmount = 0;
            var oneStar = Build.Image("OneStar", scoreBar.transform).gameObject.Add<Animator>();
            var twoStar = Build.Image("TwoStar", scoreBar.transform).gameObject.Add<Animator>();
            var threeStar = Build.Image("ThreeStar", scoreBar.transform).gameObject.Add<Animator>();

            var multiplierGo = Build.Ui("MultiplierText", hudGo.transform, null, false);
            var multiplierText = multiplierGo.Add<Text>();
            var multiplier = multiplierGo.Add<MultiplierTweening>(m =>
            {
                m.PosiitionToMove = coinIcon.transform;
                m.coinsTweenObject = coinScale;
                m.MultiplierText = multiplierText;
                m.cam = camera;
            });

            var goalText = Pop(Build.Text("GoalText", hudGo.transform, "GOAL!", false).gameObject, 0.3f);
            var kickOffText = Pop(Build.Text("KickOffText", hudGo.transform, "KICK OFF!", false).gameObject, 0.3f);

            // The hand over the ball, shown when the ball is placed for the next kick.
            var hover = Pop(Build.Image("Hover", hudGo.transform, false).gameObject, 0.5f);
            hover.Add<PositionInTwoD>(p => { p.cam = camera; p.ball = ball.transform; });

            CanvasKit.Button("PauseButton", hudGo.transform, hud, "OnPauseButton");
            var pauseGo = Build.Ui("PauseScreen", hudGo.transform, null, false);
            CanvasKit.Button("ResumeButton", pauseGo.transform, hud, "OnResumeButton");
            var restart = CanvasKit.Button("RestartButton", pauseGo.transform, hud, "OnRestartButton");
            CanvasKit.Button("MainMenuButton", pauseGo.transform, hud, "OnMainMenuButton");
            pauseGo.Add<PauseScreen>(p => p.RestartButton = restart);

            hud.Timer = timer;
            hud.GoalsCounterText = goalsText;
            hud.CoinsCounterText = coinsText;
            hud.PauseScreen = pauseGo;
            hud.ScoreBarOneStar = oneStar;
            hud.ScoreBarTwoStar = twoStar;
            hud.ScoreBarThreeStar = threeStar;
            hud.ScoreBar = scoreBar;
            hud.ScoreBarImage = scoreBarImage;
            hud.hover = hover;
            hud.MultiplierTextTween = multiplier;
            hud.GoalText = goalText;
            hud.KickOffText = kickOffText;
            hud.KickOffSfx = Build.Clip("KickOffWhistle", 1.5f);
            hud.ExtraTimeSfx = Build.Clip("ExtraTime", 0.5f);

            // ---- the kick kit's canvases ----
            var canvasControl = Build.Ui("CanvasControl", null);
            var canvasDebug = Build.Ui("CanvasDebug", null);

            // ---- fire ball effects, game state ----
            var fireBall = ball.Add<BallFireParticlesHandler>(f =>
            {
                f.FireParticles = fireParticles;
                f.NormalParticles = normalParticles;
                f.goalAnimation = Prefabs.GoalAnimation;
                f.canvasParent = goalAnimations.transform;
            });
            var gameStateGo = Build.Go("GameState", gameplay.transform);
            var winParticles = Build.Go("WinScreenParticles", camera.transform);
            var gameState = gameStateGo.Add<GameStateManager>(g =>
            {
                g.PercentageValueForLose = 0.3f;
                g.PercentageValueForDraw = 0.6f;
                g.PercentageValueForWin = 0.9f;
                g.WinScreenParticles = winParticles;
                g.GoalSuccessParticles = goalSuccessParticles;
            });
            var ballPositions = positionsGo.Add<BallRandomPositionsManager>(b =>
            {
                b.ballEffectAnimation = ballEffect;
                b.Positions = positions;
            });
            Build.Go("KickKit", gameplay.transform).Add<DifficultyManager>();

            // ---- audience ----
            var audience = Build.Go("Audience", gameplay.transform);
            var crowd = audience.Add<AudioSource>(s => s.loop = true);
            audience.Add<AudienceAudio>(a =>
            {
                a._audioSource = crowd;
                a.audienceSounds = new[] { Build.Clip("Crowd1", 60), Build.Clip("Crowd2", 60) };
            });
            var fanSkins = new[] { Build.Texture("FanSkinLight"), Build.Texture("FanSkinTan"), Build.Texture("FanSkinDark") };
            var fanShirts = new[] { Build.Texture("FanShirtPlain"), Build.Texture("FanShirtStripes") };
            for (int i = 0; i < 6; i++)
            {
                bool away = i >= 3;
                var fan = Build.Character((away ? "AwayFan" : "HomeFan") + (i % 3 + 1), audience.transform);
                fan.Add<AudienceHandler>(a => { a.isOpponent = away; a.availableSkins = fanSkins; a.availableShirts = fanShirts; });
            }

            // ---- players: the goalkeeper and both teams (decoration: no colliders) ----
            var players = Build.Go("Players", gameplay.transform);
            Build.Character("GoalKeeper", players.transform).Add<GoalKeeperHandler>();
            for (int i = 0; i < 4; i++)
            {
                bool away = i >= 2;
                Build.Character((away ? "AwayPlayer" : "HomePlayer") + (i % 2 + 1), players.transform)
                    .Add<PlayerKitHandler>(p => p.isOpponent = away);
            }

            // ---- the match manager: GameplayReferences with ObstacleManager on the same object, a child of "Gameplay" ----
            var manager = Build.Go("GameplayManager", gameplay.transform);
            var layers = new List<Transform>();
            foreach (var at in new[] { new Vector3(-1.5f, 0, 10), new Vector3(0, 0, 12), new Vector3(1.5f, 0, 10) })
            {
                var layer = Build.Go("ObstacleLayer" + (layers.Count + 1), manager.transform);
                layer.transform.position = at;
                layers.Add(layer.transform);
            }
            var references = manager.Add<GameplayReferences>();
            manager.Add<ObstacleManager>(o =>
            {
                var list = new List<Obstacle>();
                foreach (var prefab in Prefabs.Obstacles) list.Add(new Obstacle { prefab = prefab });
                o.Obstacles = list.ToArray();
                o.PositionsLayers = layers;
            });
            references.fireBallHandler = fireBall;
            references.ballRandomPositionManager = ballPositions;
            references.gamestatemanager = gameState;
            references.hudmanager = hud;
            references.Ball = ball.transform;
            references.Environment = environment;
            references.BallAssets = ballAssets;
            references.Audience = audience;
            references.Oponents = players;
            references.CanvasControl = canvasControl;
            references.CanvasDebug = canvasDebug;
            references.RainParticle = rain;
        }

        /// <summary>A solid box the ball's path can hit.</summary>
        static GameObject Solid(string name, Transform parent, string tag, Vector3 localPosition, Vector3 size)
        {
            var go = Build.Go(name, parent, tag);
            go.transform.localPosition = localPosition;
            go.Add<Collider>(c => c.size = size);
            return go;
        }

        /// <summary>A one-off pulse its owner plays (ScaleSizeAnim.playTween): it grows to the given size and settles back.</summary>
        static ScaleSizeAnim Pulse(GameObject go, float up, float time) => go.Add<ScaleSizeAnim>(s =>
        {
            s.targetTransform = (RectTransform)go.transform;
            s.scaleVectorUp = new Vector3(up, up, up);
            s.scaleVectorDown = Vector3.one;
            s.timeToScale = time;
            s.playOnstart = false;
            s.ResetScaleOnDone = true;
            s.delayForReset = 0.1f;
        });

        /// <summary>A pop its object plays when turned on: it grows from its normal size over the given
        /// time and turns itself off a second later.</summary>
        static GameObject Pop(GameObject go, float time)
        {
            go.Add<ScaleSizeAnim>(s =>
            {
                s.isAttachedWithTarget = true;
                s.scaleVectorUp = new Vector3(1.2f, 1.2f, 1.2f);
                s.scaleVectorDown = Vector3.one;
                s.timeToScale = time;
                s.ResetScaleOnStart = true;
                s.shouldDisable = true;
                s.delayForReset = 1f;
            });
            return go;
        }
    }

    public static partial class Prefabs
    {
        static GameObject[] obstacles;
        static GameObject gem, goalAnimation, poleHitParticle;

        /// <summary>The obstacle prefabs: one defender, a wall of two and a wall of three.</summary>
        public static GameObject[] Obstacles => obstacles ?? (obstacles = new[]
        {
            Obstacle("ObstacleSingle", ObstacleScript.ObstacleType.SingleChar, new[] { 0f }, 1.5f),
            Obstacle("ObstacleWallOfTwo", ObstacleScript.ObstacleType.MultiChar, new[] { -0.5f, 0.5f }, 1.8f),
            Obstacle("ObstacleWallOfThree", ObstacleScript.ObstacleType.MultiChar, new[] { -0.8f, 0f, 0.8f }, 2f),
        });

        public static GameObject Gem => gem ?? (gem = BuildGem());
        public static GameObject GoalAnimation => goalAnimation ?? (goalAnimation = BuildGoalAnimation());
        public static GameObject PoleHitParticle => poleHitParticle ?? (poleHitParticle = Engine.Prefab("PoleHitParticle"));

        /// <summary>
        /// An obstacle: ObstacleScript on the root, characters tagged "Obstacle_Char" standing on the ground
        /// (colliders 1 x 2 x 0.5), and a gem holder beside them at y = 1. A SingleChar obstacle animates
        /// with the root's Animator; a MultiChar one with each direct child's, so the gem holder carries an
        /// Animator too (ObstacleScript triggers every direct child of a MultiChar obstacle).
        /// </summary>
        static GameObject Obstacle(string name, ObstacleScript.ObstacleType type, float[] xs, float gemX)
        {
            var root = Engine.Prefab(name);
            var rootAnimator = type == ObstacleScript.ObstacleType.SingleChar ? root.Add<Animator>() : null;
            var chars = new List<GameObject>();
            foreach (float x in xs)
            {
                var c = Build.Go("Defender" + (chars.Count + 1), root.transform, "Obstacle_Char");
                c.transform.localPosition = new Vector3(x, 1, 0);
                var own = c.Add<Animator>();
                Build.Body(c);
                c.Add<Collider>(col => col.size = new Vector3(1, 2, 0.5f));
                c.Add<AudioSource>(s => s.clip = Build.Clip("DefenderHit", 0.5f));
                c.Add<ObstacleHit>(h => h.ParentAnimator = rootAnimator ?? own);
                c.Add<ObstacleLookAt>();
                c.Add<MenuCharactersHandler>(m => { m.isObstacle = true; m.availableSkins = CanvasKit.Skins; });
                chars.Add(c);
            }
            var holder = Build.Go("GemHolder", root.transform);
            holder.transform.localPosition = new Vector3(gemX, 1, 0);
            if (type == ObstacleScript.ObstacleType.MultiChar) holder.Add<Animator>();
            holder.Add<GemSpawner>(g => g.gemPrefab = Gem);
            root.Add<ObstacleScript>(o =>
            {
                o.Type = type;
                o.childsChar = chars;
            });
            return root;
        }

        static GameObject BuildGem()
        {
            var root = Engine.Prefab("Gem");
            root.Add<Animator>();
            root.Add<Rigidbody>();
            root.Add<Collider>(c => { c.isTrigger = true; c.size = Vector3.one; });
            root.Add<GemController>(g =>
            {
                g.gemTravelSpeed = 10;
                g.scaleSpeed = 0.3f;
                g.postScaleDelay = 0.2f;
                g.maxRandomForce = 1;
                g.minRandomForce = -1;
                g.rotationSpeed = 1;
                g.gemClip = Build.Clip("GemCollect", 0.5f);
            });
            return root;
        }

        static GameObject BuildGoalAnimation()
        {
            var root = Engine.Prefab("GoalAnimation");
            root.Add<Animator>();
            root.Add<AudioSource>(s => s.clip = Build.Clip("GoalShout", 1.5f));
            root.Add<GoalAnimationText>();
            return root;
        }
    }
}
