/*
 * Static helpers that load assets from Resources by path, instantiate and parent objects, and walk
 * transform hierarchies. Each loader returns null for a null or empty path, or when nothing of the
 * asked type is at that path. The creation helpers pass that null on, and SetAttach is the shared
 * way to parent a transform and reset its local pose.
 */
using UnityEngine;

public class ResUtil   
{
    //创建游戏物体
    public static GameObject CreateGameObject(string _path, Transform parent)
    {
        // A null parent stops the call before anything is loaded, so no unparented instance is
        // left behind.
        if (null == parent)
        {
            return null;
        }

        GameObject go = ResUtil.CreateGameObject(_path);
        if (null == go)
        {
            return null;
        }

        ResUtil.SetAttach(go.transform, parent);
        return go;
    }

    public static GameObject CreateGameObject(string _path)
    {
        GameObject prefab = ResUtil.LoadGameObject(_path);
        if (null == prefab)
        {
            return null;
        }
        GameObject go = GameObject.Instantiate<GameObject>(prefab);
        return go;
    } 

    public static GameObject LoadGameObject(string _path)
    {
        if (_path == null || _path.Length == 0)
        {
            return null;
        }
        // The as cast turns an asset of another type at this path into null.
        GameObject prefab = Resources.Load(_path) as GameObject;
        if (null == prefab)
        {
            return null;
        }
        return prefab;
    }

    public static Texture Loadtexture(string _path)
    {
        if (_path == null || _path.Length == 0)
        {
            return null;
        }
        Texture prefab = Resources.Load(_path) as Texture;
        if (null == prefab)
        {
            return null;
        }
        return prefab;
    }


    public static Material LoadMaterial(string _path)
    {
        if (_path == null || _path.Length == 0)
        {
            return null;
        }
        Material prefab = Resources.Load(_path) as Material;
        if (null == prefab)
        {
            return null;
        }
        return prefab;
    }

    public static AudioClip LoadAudioClip(string _path)
    {
        if (_path == null || _path.Length == 0)
        {
            return null;
        }
        AudioClip prefab = Resources.Load(_path) as AudioClip;
        if (null == prefab)
        {
            return null;
        }
        return prefab;
    }

    public static TextAsset LoadTextAsset(string _path)
    {
        if (_path == null || _path.Length == 0)
        {
            return null;
        }

        // Passing typeof(TextAsset) limits the lookup to text assets when other asset types share
        // the path.
        TextAsset prefab = Resources.Load(_path, typeof(TextAsset)) as TextAsset;
        if (null == prefab)
        {
            return null;
        }

        return prefab;
    }

    public static Sprite LoadSprite( string strPath)
    {
       

        if (strPath == null || strPath.Length == 0)
        {
            return null;
        }
        Sprite prefab = Resources.Load<Sprite>(strPath);

        if (null == prefab)
        {
            return null;
        }

        return prefab;
    }

    public static Sprite LoadSprite( string strPath,int _index)
    {

        if (strPath == null || strPath.Length == 0)
        {
            return null;
        }
        // LoadAll returns every sprite at the path, such as the slices of one texture, and an
        // index outside 0..Length-1 gives null. For a sheet of three slices, index 2 is the last
        // valid one.
        Sprite[] prefab = Resources.LoadAll<Sprite>(strPath);
        if(prefab == null || _index < 0 || _index >= prefab.Length)
        {
            return null;
        }

        return prefab[_index];
    }

    //设置子物体的位置
    public static void SetAttach(Transform tChild, Transform tParent)
    {
        if (null == tChild)
        {
            return;
        }

        // After SetParent, the next lines overwrite local position, rotation and scale, so the
        // child sits on the parent's origin with scale one whatever its earlier world pose was.
        tChild.SetParent(tParent);
        tChild.localPosition = Vector3.zero;
        tChild.localRotation = Quaternion.identity;
        tChild.localScale = Vector3.one;
    }

    public static void SetAttach(Transform tChild, Transform tParent, Vector3 tLocalPosition, Vector3 tLocalScale)
    {
        if (null == tChild)
        {
            return;
        }

        tChild.SetParent(tParent);
        tChild.localPosition = tLocalPosition;
        tChild.localRotation = Quaternion.identity;
        tChild.localScale = tLocalScale;
    }


    /// <summary>
    /// 根据搜索Resource的路径得到它的资源路径 
    /// </summary>
    public static string GetEditSelectResPath(string sourcePath, string strName)
    {
        //去掉前面的Asset 
        string path = string.Empty;
        // The path is lower-cased before the split, so the match below ignores case and the
        // returned folder part is lower case.
        sourcePath = sourcePath.ToLower();
        string[] splitPath = sourcePath.Split('/');
        bool bget = false;
        foreach (string str in splitPath)
        {
            // The append happens before the check, so the resources segment itself is left out and
            // only the segments after it are kept. For Assets/Game/Resources/UI/Icons with name
            // btn, the result is ui/icons/btn. With no resources segment, only strName is
            // returned.
            if (bget)
            {
                path += str + "/";
            }
            if (str.CompareTo("resources") == 0)
            {
                bget = true;
            }
        }
        path += strName;
        return path;
    }

    //查找子物体
    public static Transform FindName(Transform _trn, string _name)
    {
        // Depth-first search that tests the node itself first, then each child subtree in order,
        // and returns the first match. _trn must not be null.
        if (_trn.name == _name)
        {
            return _trn;
        }

        for (int i = 0; i < _trn.childCount; ++i)
        {
            Transform temp = FindName(_trn.GetChild(i), _name);

            if (temp != null)
            {
                return temp;
            }
        }

        return null;
    }


    /// <summary>
    /// 删除子物体
    /// </summary>
    public static void DestoryChild(Transform _trn)
    {
        if(null == _trn)
        {
            return;
        }

        // Destroy is deferred to the end of the frame, so childCount and the child indices do not
        // change during the loop, and every direct child is removed.
        for (int i = 0; i < _trn.childCount; ++i)
        {
            Transform childTrn = _trn.GetChild(i);
            if (null == childTrn)
            {
                continue;
            }

            GameObject.Destroy(childTrn.gameObject);
        }
    }

 
    /// <summary>
    /// 设置子物体的层级
    /// </summary>
    public static void SetChildLayer(Transform _trn, string _str)
    {
        if(null == _trn)
        {
            return;
        }

        for (int i = 0; i < _trn.childCount; ++i)
        {
            Transform childTrn = _trn.GetChild(i);
            if (null == childTrn)
            {
                continue;
            }

            // Only descendants are changed, not _trn itself; the recursion below reaches every
            // depth.
            childTrn.gameObject.layer = LayerMask.NameToLayer(_str);

            SetChildLayer(childTrn, _str);
        }
    }

}
