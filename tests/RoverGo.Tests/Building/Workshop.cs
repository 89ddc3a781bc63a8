/*
 * Count holders, a factory, the audio player, the pressing strategy and the rocket and wheel
 * builders all share one repository and one set of levels. The repository is then filled with the
 * body and its pivots. Tests press through Strategy or start a builder with a PressingSession,
 * then read the repository through All.
 */
using System.Linq;
using RoverGo.App.Game.Building.Creating;
using RoverGo.CoreObjects.Players;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Building.CountLimits;
using RoverGo.Domain.Game.Building.Creating.Common;
using RoverGo.Domain.Game.Building.Creating.PivotConnections;
using RoverGo.Domain.Game.Building.Creating.Pivots;
using RoverGo.Domain.Game.Building.Creating.Rockets;
using RoverGo.Domain.Game.Building.Creating.Wheels;
using RoverGo.Domain.Game.Building.Input;
using RoverGo.Domain.Game.Building.Positioning;
using RoverGo.Domain.Game.Building.Positioning.Dragging;
using RoverGo.Domain.Game.Building.Positioning.Dragging.Snapping;
using RoverGo.Domain.Game.Building.Positioning.Dragging.Snapping.Grid;
using RoverGo.Domain.Game.Building.PressingStrategies;
using RoverGo.Domain.Game.Building.Repositories;
using RoverGo.Domain.Game.Maths;
using RoverGo.UI.Game.Audio;
using UnityEngine;

namespace RoverGo.Tests.Building
{
    /// <summary>
    /// The building classes joined as the building scene joins them, with the body in place.
    /// </summary>
    public class Workshop
    {
        /// <summary>
        /// Fields are public so tests can change limits, material and grid between presses.
        /// </summary>
        public readonly ComponentLevels Levels = ComponentLevels.CreateStartStateLevels();
        public readonly BuildComponentRepository Repository = new BuildComponentRepository();
        public readonly PivotConnectionMaterialHolder Material = new PivotConnectionMaterialHolder();
        public readonly BuildingGrid Grid = new BuildingGrid(20, 20);
        public readonly WheelCountHolder Wheels;
        public readonly SpringCountHolder Springs;
        public readonly RocketCountHolder Rockets;
        public readonly GameObjectRegistery Registery;
        public readonly AudioSource Sounds;
        public readonly BuildingPressingStrategy Strategy;
        public readonly RocketBuilderFactory RocketBuilders;
        public readonly WheelBuilder WheelBuilder;

        public Workshop()
        {
            // Runs first, before any GameObject below is made.
            EngineHost.Reset();
            Wheels = new WheelCountHolder(Levels);
            Springs = new SpringCountHolder(Levels);
            Rockets = new RocketCountHolder(Levels);
            // Springs is shared by the factory and the pivot builder, so both see the same spring
            // count.
            var factory = new BuildComponentFactory(new MarvinPivotPositionProvider(), Material, Springs);
            Registery = new GameObjectRegistery(Repository);
            var audio = new GameObject("Audio").AddComponent<GameAudioPlayer>();
            Sounds = audio.SoundSource = audio.gameObject.AddComponent<AudioSource>();
            // Resources.Load here gives a placeholder named by its path, so PlayedSounds reports
            // these four names.
            audio.PivotBuildingSound = Resources.Load<AudioClip>("Pivot");
            audio.WheelBuildingSound = Resources.Load<AudioClip>("Wheel");
            audio.RocketBuildingSound = Resources.Load<AudioClip>("Rocket");
            audio.ComponentRemovedSound = Resources.Load<AudioClip>("Removed");
            // The dragger snaps through Grid, so switching Grid.IsEnabled affects pivot drags.
            var pivotBuilder = new PivotBuilder(Repository, factory, new ComponentDragger(new GridSnapper(Grid)), Springs);
            var counts = new CountLimitInitializer(Repository, Wheels, Springs, Rockets);
            Strategy = new BuildingPressingStrategy(new ComponentsInPositionSolver(Repository), pivotBuilder, Repository, counts, audio);
            RocketBuilders = new RocketBuilderFactory(Repository, factory, Rockets, audio, new NewRocketPositionValidator(Repository), Registery);
            WheelBuilder = new WheelBuilder(Repository, factory, Wheels, audio, new NewWheelPositionValidator(Repository));
            // Filling the repository comes last, after every object that takes it has been made.
            new ComponentRepositoryInitializer(Repository, factory).ClearAndInitializeComponentRepository();
        }

        public string[] PlayedSounds => Sounds.Played.Select(c => c.name).ToArray();

        public PressingSession Press(double x, double y)
        {
            // Starts the press through the strategy and returns the session, so the caller decides
            // the moves and the release.
            var session = new PressingSession(new Vector(x, y));
            Strategy.StartPressing(session);
            return session;
        }

        /// <summary>
        /// Presses at the start, drags to the end and releases.
        /// </summary>
        public void Drag(double fromX, double fromY, double toX, double toY)
        {
            var session = Press(fromX, fromY);
            // A single move, so the part goes straight to the end point.
            session.MoveTo(new Vector(toX, toY));
            session.ReleaseManually();
        }

        public T[] All<T>() where T : BuildComponent
        {
            // Only visible parts are returned, so hidden parts under construction are left out;
            // the order is the repository's, which Skip(4) in the tests relies on.
            return Repository.GetAllComponents().OfType<T>().Where(c => c.IsVisible).ToArray();
        }
    }
}
