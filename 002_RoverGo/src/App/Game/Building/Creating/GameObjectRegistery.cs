/*
 * Mirrors the part repository in the Unity scene. Each added part gets a game object that can be
 * looked up by part, and each removed part's object is destroyed. One dictionary links parts to
 * objects; the redraw handler and the collision callbacks both read it, so a part's redraws stop
 * taking effect once it is unregistered. Collider callbacks are turned back into parts and passed
 * to the parts' own collision sets. Every redraw request moves, stretches and shows or hides the
 * object from the part's current state.
 */
using System.Collections.Generic;
using System.Linq;
using RoverGo.App.Game.Building.Collisions;
using RoverGo.App.Game.UI;
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Building.Repositories;
using RoverGo.Domain.Game.Maths;
using RoverGo.UI.Game.Building;
using UnityEngine;

namespace RoverGo.App.Game.Building.Creating
{
    /// <summary>
    /// Gives each part in the repository a game object under the build area and drops it when the
    /// part is removed. The object's first child carries the part's outline, collider and
    /// renderer; a bar's object is as long as the bar. When two parts' colliders touch, each part
    /// is told of the other. Previews get no collider: the validators and the hidden real parts
    /// judge where they go.
    /// </summary>
    public class GameObjectRegistery
    {
        /// <summary>
        /// Keyed by the part itself; ComponentOf searches the values the other way, one pair at a
        /// time.
        /// </summary>
        private readonly Dictionary<BuildComponent, GameObject> _gameObjects = new Dictionary<BuildComponent, GameObject>();
        /// <summary>
        /// May be null, and then new objects sit at the scene root.
        /// </summary>
        private readonly Transform _buildArea;

        public GameObjectRegistery(BuildComponentRepository buildComponentRepository, Transform buildArea = null)
        {
            _buildArea = buildArea;
            // Only parts added after construction get an object; parts already in the repository
            // are never registered here.
            buildComponentRepository.ComponentAdded += (sender, component) => Register(component);
            buildComponentRepository.ComponentRemoved += (sender, component) => Unregister(component);
        }

        public GameObject GetGameObject(BuildComponent component)
        {
            return _gameObjects.TryGetValue(component, out var gameObject) ? gameObject : null;
        }

        public IEnumerable<GameObject> GetAllBuildComponentGameObjects()
        {
            return _gameObjects.Values;
        }

        private void Register(BuildComponent component)
        {
            var gameObject = new GameObject(component.GetType().Name);
            // worldPositionStays false keeps the new object's local transform as made; Redraw sets
            // its world position afterwards.
            gameObject.transform.SetParent(_buildArea, false);
            var child = new GameObject("Collider");
            child.transform.SetParent(gameObject.transform, false);
            child.AddComponent<Outline>().enabled = false;
            child.AddComponent<SpriteRenderer>();
            // Previews of bars, wheels and rockets get no collider, so they never enter any part's
            // collision set.
            if (!(component is TemporaryPivotConnection || component is TemporaryWheel || component is TemporaryRocket))
            {
                child.AddComponent<Collider2D>();
                var collider = child.AddComponent<BuildComponentColliderBehavior>();
                // The lookup gives null for an object not in the dictionary, and the
                // null-conditional then skips the call.
                collider.TriggerEnter += (sender, args) => ComponentOf(args.ThisObject)?.AddCollision(ComponentOf(args.OtherObject));
                collider.TriggerExit += (sender, args) => ComponentOf(args.ThisObject)?.RemoveCollision(ComponentOf(args.OtherObject));
            }
            if (component is PivotConnection)
            {
                child.AddComponent<BuildComponentSoundHandler>();
            }
            // Stored before the redraw handler and the first Redraw run, since both expect the
            // object to be in the dictionary.
            _gameObjects[component] = gameObject;
            component.RequiresRedrawing += (sender, args) =>
            {
                // The subscription is never removed, so after Unregister this lookup fails and the
                // event is ignored.
                if (_gameObjects.TryGetValue(component, out var current))
                {
                    Redraw(component, current);
                }
            };
            Redraw(component, gameObject);
        }

        private void Unregister(BuildComponent component)
        {
            // The part must have been registered, or the indexer throws.
            Object.Destroy(_gameObjects[component]);
            _gameObjects.Remove(component);
        }

        private BuildComponent ComponentOf(GameObject gameObject)
        {
            return _gameObjects.FirstOrDefault(p => p.Value == gameObject).Key;
        }

        private static void Redraw(BuildComponent component, GameObject gameObject)
        {
            var position = PositionOf(component);
            gameObject.transform.position = new Vector3((float)position.X, (float)position.Y);
            if (component is PivotConnection bar)
            {
                // Example: a bar from (0, 0) to (0.3, 0.4) is placed at its middle (0.15, 0.2) and
                // gets x scale 0.5.
                gameObject.transform.localScale = new Vector3((float)(bar.EndPosition - bar.StartPosition).Length, 1f, 1f);
            }
            gameObject.transform.GetChild(0).GetComponent<Renderer>().enabled = component.IsVisible;
        }

        private static Vector PositionOf(BuildComponent component)
        {
            switch (component)
            {
                // Matched first, so pivots and the body use their own Position.
                case PositionableComponent positionable:
                    return positionable.Position;
                case PivotConnection bar:
                    return Vector.Lerp(bar.StartPosition, bar.EndPosition, 0.5f);
                case Rocket rocket:
                    return rocket.Position;
                case Wheel wheel:
                    // A wheel is drawn at the position of the pivot it is attached to.
                    return wheel.AttachedPivot.Position;
                default:
                    // Any other kind of part is drawn at the origin.
                    return new Vector(0, 0);
            }
        }
    }
}
