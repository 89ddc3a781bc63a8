using System.Collections.Generic;
using RoverGo.App.Game.UI;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Building.Repositories;
using UnityEngine;

namespace RoverGo.App.Game.Building.Creating
{
    /// <summary>
    /// Gives each part in the repository a game object, whose first child carries the part's
    /// outline, and drops it when the part is removed.
    /// </summary>
    public class GameObjectRegistery
    {
        private readonly Dictionary<BuildComponent, GameObject> _gameObjects = new Dictionary<BuildComponent, GameObject>();

        public GameObjectRegistery(BuildComponentRepository buildComponentRepository)
        {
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
            var child = new GameObject("Collider");
            child.transform.SetParent(gameObject.transform, false);
            child.AddComponent<Outline>().enabled = false;
            _gameObjects[component] = gameObject;
        }

        private void Unregister(BuildComponent component)
        {
            Object.Destroy(_gameObjects[component]);
            _gameObjects.Remove(component);
        }
    }
}
