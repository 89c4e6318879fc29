// Stand-in for the Unity engine (not Unity's code): camera, 2D physics, renderers, audio source,
// serialization attribute, scriptable objects and Resources. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class ScriptableObject : Object
    {
    }

    /// <summary>
    /// One screen unit is one world unit, offset by the camera's x and y.
    /// </summary>
    public class Camera : Component
    {
        public static Camera main
        {
            get
            {
                return Engine.Objects.Where(go => go.tag == "MainCamera" && go.activeInHierarchy)
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x + transform.position.x, position.y + transform.position.y, position.z);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The active collider that contains the origin, nearest the camera (smallest z) first.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D
            {
                collider = Engine.Objects.Where(go => go.activeInHierarchy)
                    .SelectMany(go => go.GetComponents<Collider2D>())
                    .Where(collider => collider.OverlapPoint(origin))
                    .OrderBy(collider => collider.transform.position.z)
                    .FirstOrDefault()
            };
        }
    }

    public abstract class Collider2D : Component
    {
        public Vector2 offset;

        public abstract bool OverlapPoint(Vector2 point);

        protected Vector2 Center
        {
            get
            {
                return (Vector2)transform.position + offset;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override bool OverlapPoint(Vector2 point)
        {
            return Math.Abs(point.x - Center.x) <= size.x / 2 && Math.Abs(point.y - Center.y) <= size.y / 2;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        public override bool OverlapPoint(Vector2 point)
        {
            return Vector2.Distance(point, Center) <= radius;
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Renderer : Component
    {
        [SerializeField]
        private Material _sharedMaterial;
        private bool _ownsMaterial;

        public Material sharedMaterial
        {
            get
            {
                return _sharedMaterial;
            }
            set
            {
                _sharedMaterial = value;
                _ownsMaterial = false;
            }
        }

        /// <summary>
        /// As in Unity, the first read after a material is set makes this renderer its own copy.
        /// </summary>
        public Material material
        {
            get
            {
                if (!_ownsMaterial && _sharedMaterial != null)
                {
                    _sharedMaterial = new Material { name = _sharedMaterial.name + " (Instance)", color = _sharedMaterial.color };
                    _ownsMaterial = true;
                }
                return _sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
            }
        }

        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[0];

        public float startWidth;
        public float endWidth;

        public int positionCount
        {
            get
            {
                return _positions.Length;
            }
        }

        public Vector3 GetPosition(int index)
        {
            return _positions[index];
        }

        public void SetVertexCount(int count)
        {
            Array.Resize(ref _positions, count);
        }

        public void SetPosition(int index, Vector3 position)
        {
            _positions[index] = position;
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    /// <summary>
    /// Plays until its clip's end time, or until it is stopped.
    /// </summary>
    public class AudioSource : Component
    {
        internal float _endTime = -1;

        public bool isPlaying
        {
            get
            {
                return Time.time < _endTime;
            }
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();

        /// <summary>
        /// Reads path.asset from a Resources folder of the build's copy of Assets, in Unity's YAML
        /// text form: the class is the one whose .cs.meta file holds m_Script's guid, and each
        /// "name: value" line sets that field. Null where there is no such asset. Loaded once.
        /// </summary>
        public static Object Load(string path)
        {
            if (Loaded.TryGetValue(path, out var loaded))
            {
                return loaded;
            }
            var root = AppContext.BaseDirectory;
            var file = Directory.GetFiles(Path.Combine(root, "Assets"), "*.asset", SearchOption.AllDirectories)
                .FirstOrDefault(f => f.Replace('\\', '/').EndsWith("/Resources/" + path + ".asset"));
            if (file == null)
            {
                return null;
            }
            var text = File.ReadAllText(file);
            var guid = Regex.Match(text, @"m_Script:.*guid: *(\w+)").Groups[1].Value;
            var meta = Directory.GetFiles(root, "*.cs.meta", SearchOption.AllDirectories)
                .First(f => Regex.IsMatch(File.ReadAllText(f), @"(?m)^guid: *" + guid + @"\s*$"));
            var className = Path.GetFileName(meta).Replace(".cs.meta", "");
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
            var asset = (ScriptableObject)Activator.CreateInstance(type);
            asset.name = path;
            foreach (Match line in Regex.Matches(text, @"(?m)^  (\w+): *(.*?)\r?$"))
            {
                var field = type.GetField(line.Groups[1].Value);
                if (field != null)
                {
                    field.SetValue(asset, Convert.ChangeType(line.Groups[2].Value, field.FieldType, CultureInfo.InvariantCulture));
                }
            }
            Loaded[path] = asset;
            return asset;
        }
    }
}
