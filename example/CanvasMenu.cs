// The main menu panel prefab (tag MainMenu): the stats and mode choice, the coin display, the
// character preview (the player and the opponent, with the kit controls on the characters panel), the
// settings panel, the bottom bar and the no-coins popup.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the main menu panel entirely in code, with no prefab asset behind it.
    /// </summary>
    static class CanvasMenu
    {
        /// <summary>
        /// Each child is created under the root's transform first. All the references MainMenu
        /// needs are then handed to it in one block at the end. A new child has to be both built
        /// here and assigned there, or the matching MainMenu field stays unset.
        /// </summary>
        public static GameObject Panel()
        {
            var root = CanvasKit.Panel("MainMenu");
            // MainMenu must exist before any button is made, because the CanvasKit.Button calls
            // below pass it as the object whose named method each button calls.
            var menu = root.Add<MainMenu>();
            var t = root.transform;

            var logo = Build.Image("Logo", t).gameObject;

            var coinsPanel = CanvasKit.Coins(t, menu, "CoinsPanel");

            // The stats rows: each holds the value MainMenu writes on each enable.
            Text Stat(string name, out GameObject row)
            {
                // Each row is a UI object under the root, with a text child named after it. For
                // example, "GamesPlayed" gives a row GamesPlayed holding GamesPlayedText. The row
                // comes back through out and the text as the return value, so MainMenu receives
                // both.
                row = CanvasKit.Ui(name, t);
                return Build.Text(name + "Text", row.transform);
            }
            var gamesPlayedText = Stat("GamesPlayed", out var gamesPlayed);
            var gamesWonText = Stat("GamesWon", out var gamesWon);
            var bestTimeText = Stat("BestTime", out var bestTime);
            var bestScoreText = Stat("BestScore", out var bestScore);

            // The mode buttons show their entry price.
            var quickMatch = CanvasKit.Button("QuickMatchButton", t, menu, "OnQuickMatch");
            var quickPrice = Build.Text("QuickMatchPrice", quickMatch.transform);
            // The configure lambda captures quickPrice, so each price text sits under its own
            // button. The quick button sets isQuick, and the endless button below sets isEndless
            // instead.
            quickMatch.gameObject.Add<GetPriceForButton>(g => { g.PriceText = quickPrice; g.isQuick = true; });
            var endless = CanvasKit.Button("EndlessButton", t, menu, "OnEndlessMatch");
            var endlessPrice = Build.Text("EndlessPrice", endless.transform);
            endless.gameObject.Add<GetPriceForButton>(g => { g.PriceText = endlessPrice; g.isEndless = true; });

            // The characters: the player (MainMenu.ResetCharacters puts it in its preview pose) and the opponent.
            var player = Build.Character("PlayerCharacter", t);
            // The true argument includes inactive children, and [0] takes the first renderer
            // found, so the character must contain at least one SkinnedMeshRenderer.
            var playerBody = player.GetComponentsInChildren<SkinnedMeshRenderer>(true)[0];
            // Only the player sets isOpponent false. The opponent below sets isObstacle and
            // isMenuCharacter instead.
            player.Add<MenuCharactersHandler>(m => m.isOpponent = false);
            // Both previews repeat every 6 with three clips, but start at 2 and 3, so the
            // opponent's clips always run one unit behind the player's.
            player.Add<DisplayCharacterHandler>(d => { d.StartTime = 2f; d.RepeatingTime = 6f; d.TotalNumberOFClips = 3; });
            // The handler gets the same body renderer found above, so it acts on the mesh shown in
            // the menu.
            player.Add<AdEventReciever>(a => a.mesh = playerBody);

            var opponent = Build.Character("OpponentCharacter", t);
            var opponentBody = opponent.GetComponentsInChildren<SkinnedMeshRenderer>(true)[0];
            opponent.Add<MenuCharactersHandler>(m => { m.isObstacle = true; m.isMenuCharacter = true; });
            // The opponent draws from CanvasKit.Skins, the same list given to the kit editor as
            // availableSkins, so both choose from one set.
            opponent.Add<MenuOpponentCharacterHandler>(m => { m.availableSkins = CanvasKit.Skins; m.OpponentRenderer = opponentBody; });
            opponent.Add<DisplayCharacterHandler>(d => { d.StartTime = 3f; d.RepeatingTime = 6f; d.TotalNumberOFClips = 3; });
            opponent.Add<AdEventReciever>(a => a.mesh = opponentBody);

            // The characters panel, shown once a mode is chosen: the vs view (names, select, the ball
            // shop) and the kit editor (arrows, skin/shirt/shorts, back) that Select opens.
            var charactersPanel = CanvasKit.Ui("CharactersPanel", t, false);
            var c = charactersPanel.transform;
            // The kit editor's arrows and kit buttons call DisplayCharactersHandler. Select, buy
            // and back call MainMenu instead.
            var kit = charactersPanel.Add<DisplayCharactersHandler>();
            var playerText = Build.Text("PlayerText", c, "You").gameObject;
            var vsText = Build.Text("VsText", c, "VS").gameObject;
            var opponentText = Build.Text("OpponentText", c, "Opponent").gameObject;
            var select = CanvasKit.Button("SelectButton", c, menu, "OnSelectButton").gameObject;
            var buy = CanvasKit.Button("BuyButton", c, menu, "OnMissionButton").gameObject;
            // The arrows and kit buttons start hidden (false), so only the vs view shows when the
            // panel first opens.
            var leftArrow = CanvasKit.Button("LeftArrow", c, kit, "OnLeftArrowButton", false).gameObject;
            var rightArrow = CanvasKit.Button("RightArrow", c, kit, "OnRightArrowButton", false).gameObject;
            var skin = CanvasKit.Button("SkinButton", c, kit, "OnSkinButton", false);
            var shirt = CanvasKit.Button("ShirtButton", c, kit, "OnShirtButton", false);
            var shorts = CanvasKit.Button("ShortButton", c, kit, "OnShortButton", false);
            var back = CanvasKit.Button("BackButton", c, menu, "OnBackButton", false).gameObject;
            kit.shortsColor = CanvasKit.ShortsColors;
            kit.ShirtsColor = CanvasKit.ShirtsColors;
            kit.availableSkins = CanvasKit.Skins;
            kit.availableShirts = CanvasKit.Shirts;
            // The kit editor gets the same player object the menu previews, so kit changes appear
            // on that character.
            kit.PlayerCharcter = player;
            kit.SkinButton = skin;
            kit.ShirtButton = shirt;
            kit.ShortButton = shorts;

            // Play, home and settings sit on the root, not in the characters panel, and all three
            // start hidden.
            var play = CanvasKit.Button("PlayButton", t, menu, "OnPlayButton", false).gameObject;
            var home = CanvasKit.Button("HomeButton", t, menu, "OnHomeButton", false).gameObject;
            var settingsButton = CanvasKit.Button("SettingsButton", t, menu, "OnSettingsButton", false).gameObject;
            var settingsPanel = CanvasKit.Ui("SettingsPanel", t, false);
            CanvasKit.Settings(settingsPanel);
            // The settings icon on the open settings panel: it closes the panel.
            var settingsPanelButton = CanvasKit.Button("SettingsPanelSettingBtn", settingsPanel.transform, menu, "OnHomeButton", false).gameObject;
            var more = CanvasKit.Ui("MoreButtons", settingsPanel.transform);
            CanvasKit.Button("MoreGamesButton", more.transform, menu, "OnMoreGames");
            CanvasKit.Button("PrivacyPolicyButton", more.transform, menu, "OnPrivacyPolicy");

            // The bottom bar is built active, so it shows from the start.
            var bottom = CanvasKit.Ui("BottomButtonsPanel", t);
            CanvasKit.Button("LeaderboardButton", bottom.transform, menu, "OnLeaderboardButton");
            CanvasKit.Button("ShopButton", bottom.transform, menu, "OnItemStoreButton");
            CanvasKit.SocialButtons(bottom.transform, menu);

            // The no-coins popup: watch a video for coins, or close it.
            var coinsPop = CanvasKit.NoCoinsPopup(t, menu);
            // The popup's close button also routes to OnHomeButton on the menu.
            CanvasKit.Button("CloseButton", coinsPop.transform, menu, "OnHomeButton");

            // Every object MainMenu shows or hides is assigned here. The names on the left are
            // MainMenu's fields as they stand.
            menu.BuyButton = buy;
            menu.CoinsPanel = coinsPanel;
            menu.Logo = logo;
            menu.QuickMatchButton = quickMatch.gameObject;
            menu.EndlessButton = endless.gameObject;
            menu.GamesPlayed = gamesPlayed;
            menu.GamesWon = gamesWon;
            menu.BestScore = bestScore;
            menu.BestTime = bestTime;
            menu.GamesPlayedText = gamesPlayedText;
            menu.GamesWonText = gamesWonText;
            menu.BestScoreText = bestScoreText;
            menu.BestTimeext = bestTimeText;
            menu.PlayerCharacter = player;
            menu.OpponentCharacter = opponent;
            menu.CharactersPanel = charactersPanel;
            menu.PlayButton = play;
            menu.LeftArrow = leftArrow;
            menu.RightArrow = rightArrow;
            menu.PlayerText = playerText;
            menu.OpponentText = opponentText;
            menu.VsText = vsText;
            menu.BackButton = back;
            menu.SelectButton = select;
            menu.SettingsButton = settingsButton;
            menu.SettingsPanel = settingsPanel;
            menu.BottomButtonsPanel = bottom;
            menu.SettingsPanelSettingBtn = settingsPanelButton;
            menu.SkinButton = skin.gameObject;
            menu.ShirtButton = shirt.gameObject;
            menu.ShortButton = shorts.gameObject;
            menu.HomeButton = home;
            menu.CoinsPop = coinsPop;
            menu.useBaseCurrency = true;
            return root;
        }
    }
}
