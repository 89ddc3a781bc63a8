/*
 * Start runs as a coroutine. It waits for the local databases, loads or creates the player and
 * reapplies the stored upgrade levels to the player's component levels. It then builds the count
 * holders, the component repository, the factory and the builders on those levels and hands the
 * pressing strategy to the PressingSessionManager. Next it subscribes the screen to holder and
 * player events, pushes the current values once, and routes screen requests to the builders, the
 * grid and the manager. The order matters: levels are restored before anything is built on
 * player.ComponentLevels, and the repository is filled before counts are derived from it.
 */
using System.Collections;
using RoverGo.App.Game.Building.Creating;
using RoverGo.App.Game.Building.UI;
using RoverGo.CoreObjects.Divisioning;
using RoverGo.CoreObjects.Players;
using RoverGo.Domain.Game.Building.CountLimits;
using RoverGo.Domain.Game.Building.Creating.Common;
using RoverGo.Domain.Game.Building.Creating.PivotConnections;
using RoverGo.Domain.Game.Building.Creating.Pivots;
using RoverGo.Domain.Game.Building.Creating.Rockets;
using RoverGo.Domain.Game.Building.Creating.Wheels;
using RoverGo.Domain.Game.Building.Positioning;
using RoverGo.Domain.Game.Building.Positioning.Dragging;
using RoverGo.Domain.Game.Building.Positioning.Dragging.Snapping;
using RoverGo.Domain.Game.Building.Positioning.Dragging.Snapping.Grid;
using RoverGo.Domain.Game.Building.PressingStrategies;
using RoverGo.Domain.Game.Building.Repositories;
using RoverGo.Domain.Upgrades;
using RoverGo.Domain.Upgrades.Implementations.Rockets;
using RoverGo.Domain.Upgrades.Implementations.Springs;
using RoverGo.Domain.Upgrades.Implementations.Wheels;
using RoverGo.Infrastructure.DataAccess.Common;
using RoverGo.Infrastructure.DataAccess.Divisions;
using RoverGo.Infrastructure.DataAccess.Players;
using RoverGo.UI.Game.Audio;
using UnityEngine;

namespace RoverGo.UI.Game.Building
{
    /// <summary>
    /// The building scene's root: it loads the player, creates the building classes and joins the
    /// screens to them. Requests for other screens stay unanswered here.
    /// </summary>
    public class BuildingSceneInitializer : MonoBehaviour
    {
        public BuildingUI BuildingUI;
        public BuildingMenuUI BuildingMenuUI;
        public PressingSessionManager PressingSessionManager;
        public GameAudioPlayer GameAudioPlayer;

        /// <summary>
        /// Unity runs an IEnumerator Start as a coroutine, so the yield below lets database setup
        /// complete before any data service reads from it.
        /// </summary>
        private IEnumerator Start()
        {
            var databasePathProvider = new DatabasePathProvider();
            yield return new LocalDatabaseInitializer(databasePathProvider).InitializeLocalDatabases();

            var divisionDataService = new DivisionDataService(databasePathProvider);
            var player = LoadOrCreatePlayer(new PlayerDataService(databasePathProvider, divisionDataService), divisionDataService);
            // Must run before the count holders below receive player.ComponentLevels, so they
            // start from the upgraded levels rather than the defaults.
            RestoreComponentLevels(player);
            IBuildingUI buildingUI = BuildingUI;
            IBuildingMenuUI buildingMenuUI = BuildingMenuUI;

            // All three holders share the same ComponentLevels object restored above.
            var wheelCountHolder = new WheelCountHolder(player.ComponentLevels);
            var springCountHolder = new SpringCountHolder(player.ComponentLevels);
            var rocketCountHolder = new RocketCountHolder(player.ComponentLevels);
            var materialHolder = new PivotConnectionMaterialHolder();
            var repository = new BuildComponentRepository();
            // The same springCountHolder goes to both the factory and the pivot builder, so spring
            // use in either path counts against one limit.
            var factory = new BuildComponentFactory(new MarvinPivotPositionProvider(), materialHolder, springCountHolder);
            var repositoryInitializer = new ComponentRepositoryInitializer(repository, factory);
            var countLimitInitializer = new CountLimitInitializer(repository, wheelCountHolder, springCountHolder, rocketCountHolder);
            var gameObjectRegistery = new GameObjectRegistery(repository, PressingSessionManager.BuildArea);
            // This grid instance is the one GridSnapper holds and the one ToggleGridRequested
            // flips later, so toggling changes how drags snap.
            var grid = new BuildingGrid(20, 20);
            var pivotBuilder = new PivotBuilder(repository, factory, new ComponentDragger(new GridSnapper(grid)), springCountHolder);
            var rocketBuilderFactory = new RocketBuilderFactory(repository, factory, rocketCountHolder, GameAudioPlayer,
                new NewRocketPositionValidator(repository), gameObjectRegistery);
            var wheelBuilder = new WheelBuilder(repository, factory, wheelCountHolder, GameAudioPlayer, new NewWheelPositionValidator(repository));
            var pressingStrategy = new BuildingPressingStrategy(new ComponentsInPositionSolver(repository), pivotBuilder, repository,
                countLimitInitializer, GameAudioPlayer);
            // From here on, each new press inside the build area goes to this strategy.
            PressingSessionManager.PressingStrategy = pressingStrategy;
            // Fills the repository before the counts are derived from it below.
            repositoryInitializer.ClearAndInitializeComponentRepository();

            // These handlers are subscribed before the count initialization below, so any change
            // it raises already reaches the screen. The counters themselves are not set directly
            // afterwards.
            wheelCountHolder.WheelCountChanged += (o, e) => buildingUI.SetWheelCount(wheelCountHolder.RemainingWheels);
            wheelCountHolder.WheelImageChanged += (o, e) => buildingUI.SetWheelImage(wheelCountHolder.WheelImage);
            springCountHolder.SpringCountChanged += (o, e) => buildingUI.SetSpringCount(springCountHolder.RemainingSprings);
            rocketCountHolder.RocketCountChanged += (o, e) => buildingUI.SetRocketCount(rocketCountHolder.RemainingRockets);
            rocketCountHolder.RocketImageChanged += (o, e) => buildingUI.SetRocketImage(rocketCountHolder.RocketImage);
            player.MoneyChanged += (o, e) => buildingUI.SetMoney(player.Money);
            // Later star changes animate, while the starting value below is set without animation.
            player.StarsChanged += (o, e) => buildingUI.SetStarCountWithAnimation(e.NewCount);
            player.RemainingRacesChanged += (o, e) => buildingUI.SetRemainingRaceCount(player.RemainingRacesInCurrentShare);
            countLimitInitializer.InitializeCountsAccordingCurrentStateOfComponentRepository();
            buildingUI.SetWheelImage(wheelCountHolder.WheelImage);
            buildingUI.SetRocketImage(rocketCountHolder.RocketImage);
            buildingUI.SetMoney(player.Money);
            buildingUI.SetStarCountDirectly(player.Stars);
            buildingUI.SetRemainingRaceCount(player.RemainingRacesInCurrentShare);
            buildingUI.SetDivisionCardOfflineMode();

            // Hidden until a selection exists; the SelectionChanged handler then shows it only for
            // removable components.
            buildingUI.RemovePartButtonIsVisible = false;
            pressingStrategy.SelectionChanged += (o, e) => buildingUI.RemovePartButtonIsVisible = pressingStrategy.SelectedComponentIsRemovable;

            // While building is disabled a tool opens no press.
            buildingUI.StartAddingRocketRequested += (o, e) =>
            {
                if (PressingSessionManager.enabled)
                {
                    // The rocket path asks the factory for a new builder on each request, while
                    // wheels share the single wheelBuilder. The session starts at the current
                    // pointer and is tracked by the manager, so a release or a reset ends it.
                    rocketBuilderFactory.CreateBuilder().StartCreatingNewRocketToCurrentInputPosition(PressingSessionManager.CreateNewPressingSession());
                }
            };
            buildingUI.StartAddingWheelRequested += (o, e) =>
            {
                if (PressingSessionManager.enabled)
                {
                    wheelBuilder.StartCreatingNewWheelToCurrentInputPosition(PressingSessionManager.CreateNewPressingSession());
                }
            };
            buildingUI.SelectedConnectionMaterialChanged += (o, e) => materialHolder.SetSelectedMaterial(e.Material);
            buildingUI.RemoveSelectedComponentRequested += (o, e) => pressingStrategy.RemoveSelectedComponent();
            buildingUI.ToggleGridRequested += (o, e) => grid.IsEnabled = !grid.IsEnabled;
            // Enabling or disabling the manager controls whether its Update reads the pointer.
            // Disabling also runs its OnDisable, which releases every open press.
            buildingUI.EnableBuildRequested += (o, e) => PressingSessionManager.enabled = true;
            buildingUI.DisableBuildRequested += (o, e) => PressingSessionManager.enabled = false;
            buildingMenuUI.ResetBuildRequested += (o, e) =>
            {
                // Presses are released first so no session keeps moving a component that the
                // refill below removes. The selection is cleared last, as it may point at a
                // removed component.
                PressingSessionManager.ReleaseAllPressingSessions();
                repositoryInitializer.ClearAndInitializeComponentRepository();
                countLimitInitializer.InitializeCountsAccordingCurrentStateOfComponentRepository();
                pressingStrategy.ClearSelection();
            };
            // Music starts only after all wiring is done.
            GameAudioPlayer.StartGameMusic();
        }

        /// <summary>
        /// On the first start the player begins in the first division with no money and the
        /// races of a season.
        /// </summary>
        private static Player LoadOrCreatePlayer(IPlayerDataService playerDataService, IDivisionDataService divisionDataService)
        {
            if (playerDataService.PlayerIsCreated())
            {
                // A stored player is returned as loaded; nothing below applies to it.
                return playerDataService.GetPlayer();
            }
            var player = new Player
            {
                Division = divisionDataService.GetAllLocalDivisions()[0],
                Money = Money.Zero,
                RemainingRacesInCurrentShare = Player.DefaultCountOfRacesInShare,
                UpgradingStatus = new UpgradingStatus()
            };
            player.SetPractiseDivisions(new Division[0]);
            // Saved at once, so the next start takes the loading branch.
            playerDataService.SavePlayer(player);
            return player;
        }

        /// <summary>
        /// Applies each upgrade type as many times as the player's level of it.
        /// </summary>
        private static void RestoreComponentLevels(Player player)
        {
            // The seven upgrade types whose levels are kept in UpgradingStatus.
            var upgrades = new Upgrade[]
            {
                new WheelCountUpgrade(), new WheelGripUpgrade(), new MotorPowerUpgrade(), new SpringCountUpgrade(),
                new RocketCountUpgrade(), new RocketThrustUpgrade(), new RocketFuelUpgrade()
            };
            foreach (var upgrade in upgrades)
            {
                // The stored level of each type sets how many times it is applied; a level of 3
                // for WheelCountUpgrade asks for three applications to ComponentLevels.
                upgrade.ExecuteMultipleUpgradesAtOnce(player.ComponentLevels, player.UpgradingStatus.GetLevelOfUpgradeType(upgrade.UpgradeTypeIndex));
            }
        }
    }
}
