/*
 * Builds a per-object copy of the mesh on the same GameObject and remaps the copy's UVs into one
 * sprite's rectangle of an NGUI atlas, so several models can share one atlas texture and material.
 * On enable the component stores the original mesh and material. It then copies the mesh with
 * pivot offset and scale applied to the vertices, rewrites the UVs for the chosen sprite,
 * optionally rewrites lightmap UVs and vertex colours, and swaps the copy into the MeshFilter. On
 * disable it destroys the copy and puts the original mesh and material back. Setting atlas,
 * spriteName, scale or color re-runs only the affected part, and several methods walk all active
 * instances to refresh them or to move lightmap tiling between renderer and mesh.
 */
using UnityEngine;
using Object = UnityEngine.Object; 

/// <summary>
/// 类名称：MeshAtlas   
/// 类描述：预制动态atlas使用(预制使用atlas底图和贴图,根据atlas底图或材质选择贴图)
/// </summary>
// 添加到组件菜单
[AddComponentMenu("NGUI/Atlas3D/MeshAtlas")]
// 设置为必须组件
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
//虚拟执行 可直接显示
[ExecuteInEditMode]
public class MeshAtlas : MonoBehaviour 
{
    /// <summary>
	/// 最后使用的Atlas资源
	/// </summary>
	public static UIAtlas lastUsedAtlas = null;
    
    #region Inspector MeshAtlas
    /// <summary>
    /// original scene object meshe
    /// </summary>
    /// 原始的场景对象mesh
    public Mesh originalMesh = null;

    /// <summary>
    /// Cached MeshFilter behind the mf property, filled on first access.
    /// </summary>
    private MeshFilter _mf = null;

    /// <summary>
    /// Working copy shown in place of originalMesh; created in EnableMesh with HideAndDontSave so
    /// it is not saved with the scene, and destroyed in DisableMesh.
    /// </summary>
    private Mesh mesh = null;

    /// <summary>
    /// Material the renderer had before the first UpdateMesh; DisableMesh puts it back.
    /// </summary>
    public Material originalMaterial = null; 

    /// <summary>
    /// Material shown while the copy is active: set from the atlas's sprite material when the atlas
    /// changes, and saved from the renderer by DisableMesh so the next EnableMesh restores it.
    /// </summary>
    public Material customMaterial = null;
    
    /// <summary>
    /// Backing field for color; UpdateTints writes it into every vertex colour, but only while
    /// colorTintState is above zero.
    /// </summary>
    public Color mColor = Color.white;

    /// <summary>
    /// Offset added to each source vertex before scaling, e.g. pivot y -0.5 with scale y 2 maps a
    /// vertex at y 0.5 to 0.
    /// </summary>
    public Vector3 pivot = Vector3.zero;

    /// <summary>
    /// Backing field for scale; multiplies each axis after the pivot shift in CopyVertices.
    /// </summary>
    public Vector3 mScale = Vector3.one;

    /// <summary>
    /// link scale axes
    /// </summary>
    public bool scaleLink = true;
    #endregion
    
    #region mOuterUV, UIAtlas, UISpriteData
    /// <summary>
    
	/// Atlas used by the widget.
	/// </summary>
	/// 小部件额外使用
	
	public UIAtlas mAtlas;

    /// <summary>
	/// Sprite within the atlas used to display this widget.
	/// </summary>
	/// 小部件UI显示的Sprite序列
	
	public string mSpriteName;
    
    /// <summary>
    /// UI的Sprite数据
    /// </summary>
    public UISpriteData mSprite;
    
    /// <summary>
    /// Outer UV, for rendering.
    /// </summary>
    protected Rect mOuterUV = new Rect();
    
    /// <summary>
    /// Whether the sprite has been set.
    /// </summary>
    protected bool mSpriteSet = false; 
    #endregion
    
    //////////////////烘焙逻辑参数/////////////////////

    /// <summary>
	/// 烘焙状态
	/// </summary>
	public int repairLightmapState = 0;    
    
    /// <summary>
	/// Lightmap store
	/// </summary>
	public Vector4 mlightmapScale;
        
    /// <summary>
    /// 着色器状态  
    /// </summary>    
    public bool colorTint = false;

    /// <summary>
	/// 着色器状态
	/// </summary>
	public int colorTintState = 0;    

    /// <summary>
    /// vector3 temporary usage field
    /// </summary>
    private Vector3[] vs;

    /// <summary>
    /// vertex count for use
    /// </summary>
    private int len;

    /// <summary>
	/// Restores the original mesh, then rebuilds the atlas mesh when running inside the editor.
	/// </summary>    
	private void Reset()
	{
		//Disable mesh replacement initially
		DisableMesh();			
			
		//Start mesh replacement (will update currently selected materials as well)
		//but only when running inside the editor
		if (Application.isEditor)
		{
		  UpdateMesh ();
		}
	}
    
    /// <summary>
    /// With ExecuteInEditMode this also runs in the editor, so the atlas copy is visible without
    /// entering play mode.
    /// </summary>
    public void OnEnable()
    {
        UpdateMesh();
    }

    private void OnDisable()
    {
        //Disable mesh replacement after program termination / on leaving play mode to return prefab to original state
        // 程序终止后，禁用网格更换/关闭播放后模式返回预制等原始状态
        DisableMesh(); 
    }
    
    /// <summary>
    /// Vector3 property
    /// </summary>
    /// Vector3属性
    [SerializeField]
    public Vector3 scale
    {
        set
        {
            mScale = value;

            // Only vertices are rebuilt from originalMesh; UVs and colours already in the copy
            // stay. If either mesh is null the value is just stored and applied on the next
            // EnableMesh.
            CopyVertices(originalMesh, mesh);
        }
        get { return mScale; }
    }
    
    /// <summary>
    /// using color set
    /// </summary>
    /// 使用颜色设置
    [SerializeField]
    public Color color
    {
        set
        {
            mColor = value;
            // Without tinting the copy keeps the vertex colours copied from the source mesh; without
            // a copy the value waits for the next EnableMesh.
            if (colorTintState > 0 && mesh != null)
            {
                UpdateTints();
            }
        }
        get
        {
            return mColor;
        }
    }

    /// <summary>
    /// mesh filter
    /// </summary>
    /// 网格的过滤器
    /// 缓存MeshFilter
    public MeshFilter mf
    {
        get
        {
            if (_mf == null)
            {
                _mf = gameObject.GetComponent<MeshFilter>();
            }
            return _mf;
        }
    }
    
    /// <summary>
    /// Replaces original scene object mesh to a new prefab mesh.
    /// </summary>
    ///替换原场景物体 网格 成一个新的预设网格
    public void UpdateMesh()
    {
        // Replace object mesh to a new prefab mesh
        if (originalMesh == null)
        {
            // Storing original scene object mesh
            // 储存原始的场景对象 网格
            originalMesh = GetObjectMesh();

            // Storing original scene object material
            //  儲存原始的場景對象 材料
            originalMaterial = mf.renderer.sharedMaterial;
            // Only on the first run: a component without an atlas picks up the one last assigned
            // to any MeshAtlas, and the atlas setter then chooses a sprite and custom material.
            if (atlas == null && lastUsedAtlas != null)
                atlas = lastUsedAtlas;
        }

        // A disabled component calling UpdateMesh shows the original instead of building a copy.
        if (enabled)
        {
            EnableMesh();
        }
        else
        {
            DisableMesh();
        } 
    }

    public void EnableMesh() 
	{
        // The copy is created once and reused; later calls overwrite its arrays.
        if (mesh == null)
        {
            mesh = new Mesh();
            mesh.name = originalMesh.name + "Atlas";
            mesh.hideFlags = HideFlags.HideAndDontSave;
        }

        // Main UVs are not copied here; UpdateUVs writes them from originalMesh straight after.
        CopyMesh(originalMesh, mesh);

        UpdateUVs(true);

        // Lightmap UVs are only rewritten in state 2, after RepairMode has moved the renderer's
        // tiling into lightmapScale.
        if (repairLightmapState == 2)
            CalcLightmapUVs(); 

        if (customMaterial != null)
            mf.renderer.sharedMaterial = customMaterial;

		// Replace original scene object mesh with a new prefab mesh
		mf.mesh = mesh;
    }

    public void DisableMesh()
    {
        // The renderer's current material is saved only while a copy exists, so a material chosen
        // while the copy is shown survives a disable and enable.
        if (mesh != null)
        {
            // Storing custom prefab material to restore it later
            customMaterial = mf.renderer.sharedMaterial;
            // DestroyImmediate because this also runs in edit mode, where Destroy cannot be used.
            DestroyImmediate(mesh);
            mesh = null;
        }

        // Replace original scene object mesh
        if (originalMesh != null)
            mf.mesh = originalMesh;

        // Replace material with original one
        if (originalMaterial != null)
            mf.renderer.sharedMaterial = originalMaterial;
    }

    /// <summary>
    /// Updates U/V coordinates in the prefab.
    /// </summary>
    /// <param name="force">Not used; U/V coordinates are always updated.
    /// </param>
    public virtual void UpdateUVs(bool force = true)
    {
        // Any missing piece (copy, atlas, name, sprite entry, atlas texture) leaves the copy's UVs
        // as they were; EnableMesh writes them once the copy exists.
        if (mesh == null || atlas == null)
            return;
        if (string.IsNullOrEmpty(spriteName))
            return;

        // Sprite cannot be found / doesn't exist in the Atlas
        UISpriteData sprite = atlas.GetSprite(spriteName);
        if (sprite == null)
            return;

        // Atlas texture is not set - return
        if (atlas.texture == null)
            return;

        mSprite = sprite;
        // Sprite rectangle in atlas pixels; ConvertToTexCoords turns it into a 0..1 rectangle of
        // the texture.
        mOuterUV.Set(mSprite.x, mSprite.y, mSprite.width, mSprite.height);
        Rect uv = NGUIMath.ConvertToTexCoords(mOuterUV, atlas.texture.width, atlas.texture.height);

        // Each source UV is treated as 0..1 over the model and squeezed into the sprite rect: with
        // uv.x 0.25 and uv.width 0.125, u 0.5 becomes 0.5*0.125+0.25 = 0.3125.
        Vector2[] retray = (Vector2[])originalMesh.uv.Clone();
        // Update U/V coordinates (assign sprite to mesh)
        for (int i = 0; i < retray.Length; ++i)
        {
            retray[i].x = (retray[i].x * uv.width + uv.x);
            retray[i].y = (retray[i].y * uv.height + uv.y);
        }

        mesh.uv = retray;

        // tint/not
        if (colorTintState > 0)
        {
            UpdateTints();
        }
    }

    /// <summary>
    /// update property colorTint
    /// </summary>
    public void UpdateTints()
    {
        int matColorsCount;
        Color[] matColors;

        // The count is read from the copy's UV array, so every vertex gets the same color and any
        // source vertex colours are replaced.
        matColorsCount = mesh.uv.Length;
        matColors = new Color[matColorsCount];

        for (int i = 0; i < matColorsCount; ++i)
        {
            matColors[i] = color;
        }
        mesh.colors = matColors;
    }

    [SerializeField]
    public UIAtlas atlas
    {
        get
        {
            return mAtlas;
        }
        // Switching atlas clears the cached sprite and adopts the atlas's sprite material. It then
        // picks a sprite: one named like the original material, else the first sprite if no name
        // survives from before. Finally it re-applies the name so the UVs are rebuilt.
        set
        {
            // nothing to do if the atlas is unchanged
            if (mAtlas == value) return;
            mAtlas = value;
            mSpriteSet = false;
            mSprite = null;

            // Atlas is not set - return
            if (mAtlas != null)
            {
                // store last atlas used
                lastUsedAtlas = value;
                // copy switch atlas setMaterial value
                customMaterial = mAtlas.spriteMaterial;
                // original material is not null and original material name is not empty
                if (originalMaterial != null && string.IsNullOrEmpty(originalMaterial.name) == false)
                {
                    // loop through spriteList to match the atlas spriteList
                    for (int i = 0; i < mAtlas.spriteList.Count; ++i)
                    {
                        // While switching atlases try to find the same sprite name within the loop,
                        // try to find original material within the atlas
                        if (mAtlas.spriteList[i].name == originalMaterial.name)
                        {
                            SetAtlasSprite(mAtlas.spriteList[i]);
                            mSpriteName = mSprite.name;
                            // Break the loop once the match has been found for performance improvement.
                            break;
                        }
                    }
                }

                // If the sprite name hasn't been set to match the new atlas, choose the first one
                // atlas is not null and yet also the atlas and is the sprite name never set
                if (string.IsNullOrEmpty(mSpriteName) && mAtlas != null && mAtlas.spriteList.Count > 0)
                {
                    // Runs only when no earlier name remained and none matched the material; an
                    // empty atlas leaves the name empty and no UV update happens.
                    SetAtlasSprite(mAtlas.spriteList[0]);
                    mSpriteName = mSprite.name;
                }

                if (!string.IsNullOrEmpty(mSpriteName))
                {
                    // The name is emptied first because the spriteName setter ignores a value
                    // equal to the current one; re-assigning it forces UpdateUVs.
                    string s = mSpriteName;
                    mSpriteName = string.Empty;
                    spriteName = s;
                }
            }
        }
    }

    [SerializeField]
    public string spriteName
    {
        get
        {
            return mSpriteName;
        }
        set
        {
            // An empty value clears the selection but leaves the mesh UVs as they were.
            if (string.IsNullOrEmpty(value))
            {
                if (string.IsNullOrEmpty(mSpriteName)) return;
                mSpriteName = "";
                mSprite = null;
                mSpriteSet = false; 
            }
            else if (mSpriteName != value)
            {
                // Only a different non-empty name triggers UpdateUVs; assigning the same name
                // again does nothing.
                mSpriteName = value;
                mSprite = null;
                mSpriteSet = false;
                UpdateUVs(true);
            }
        }
    }
    
    public bool isValid
    {
        get
        {
            // Resolving can also select and store the atlas's first sprite as a side effect.
            return (GetAtlasSprite() != null);
        }
    }

    public UISpriteData GetAtlasSprite()
    {
        // mSpriteSet false means the cached entry was cleared by a setter, so it is looked up
        // again.
        if (!mSpriteSet) mSprite = null;

        // if atlas is not null do the black ... else ... end black space
        if (mSprite == null && mAtlas != null)
        {
            // findSprite by name
            // not first atlas sprite load, changeSprite method be run
            if (!string.IsNullOrEmpty(mSpriteName))
            {
                // A name missing from the atlas returns null and does not fall back to the first
                // sprite.
                UISpriteData sp = mAtlas.GetSprite(mSpriteName);
                // mSpriteName value not is null, but mAtlas.GetSprite is null
                if (sp == null)
                {
                    return null;
                }
                SetAtlasSprite(sp);
            }
            
            // no sprite count
            if (mSprite == null && mAtlas.spriteList.Count > 0)
            {
                // Reached only when no name is set: the first sprite is chosen and its name
                // stored.
                UISpriteData sp = mAtlas.spriteList[0];

                if (sp == null)
                {
                    return null;
                }

                SetAtlasSprite(sp);

                if (mSprite == null)
                {
                    Debug.LogError(mAtlas.name + " seems to have a null sprite!");
                    return null;
                }

                mSpriteName = mSprite.name;
            }
        }

        return mSprite;
    }
    
    protected void SetAtlasSprite(UISpriteData sp)
    {
        // Marks the cache valid even for null, so GetAtlasSprite won't look again until a setter
        // clears mSpriteSet.
        mSpriteSet = true;

        if (sp != null)
        {
            mSprite = sp;
            mSpriteName = mSprite.name;
        }
        else
        {
            // keep the name of the previous sprite
            mSpriteName = (mSprite != null) ? mSprite.name : "";
            // mSprite = sp is done here, otherwise the reference to mSprite is lost
            mSprite = sp;
        }
    }

    #region GetMesh, Mesh copy, CopyVertices code block
    /// <summary>
    /// Gets original scene object mesh.
    /// </summary>
    /// <returns>The object mesh.</returns>
    private Mesh GetObjectMesh()
    {
        MeshFilter mfAux;
        Mesh meshAux;
        // In play mode MeshFilter.mesh returns an instance owned by this object, so the shared
        // mesh asset is never the one referenced.
        mfAux = gameObject.GetComponent<MeshFilter>();
        // In the editor use the shared mesh so that accessing it doesn't duplicate the mesh
        if (Application.isEditor)
            meshAux = mfAux.sharedMesh;
        else
            meshAux = mfAux.mesh;

        return meshAux;
    }

    /// <summary>
    /// Copies original scene object mesh to new prefab mesh.
    /// </summary>
    /// <param name="meshSource">Mesh source.</param>
    /// <param name="meshTarget">Mesh target.</param>
    private void CopyMesh(Mesh meshSource, Mesh meshTarget)
    {
        // coordinate points (xyz)
        CopyVertices(meshSource, meshTarget);

        // 三角形索引
        meshTarget.triangles = (int[])meshSource.triangles.Clone();

        meshTarget.uv1 = (Vector2[])meshSource.uv1.Clone();

        meshTarget.normals = (Vector3[])meshSource.normals.Clone();

        meshTarget.colors = (Color[])meshSource.colors.Clone();

        meshTarget.tangents = (Vector4[])meshSource.tangents.Clone();
    }

    /// <summary>
    /// Copies original scene object vertices to new prefab vertices.
    /// </summary>
    /// <param name="meshSource">Mesh source.</param>
    /// <param name="meshTarget">Mesh target.</param>
    private void CopyVertices(Mesh meshSource, Mesh meshTarget)
    {
        // this two value necessary, if meshSource and meshTarget both not is null, if lose any one, this method will invalid
        if (meshSource && meshTarget)
        {
            // vertices clone operation
            vs = (Vector3[])meshSource.vertices.Clone();
            len = vs.Length;

            for (int i = 0; i < len; i++)
            {
                // Pivot is added before scaling, so the scale also scales the offset: x 1, pivot.x
                // 0.5, scale.x 2 gives (1+0.5)*2 = 3.
                vs[i].x = (vs[i].x + pivot.x) * scale.x;
                vs[i].y = (vs[i].y + pivot.y) * scale.y;
                vs[i].z = ((vs[i].z + pivot.z) * (scale.z));
            }

            // Mesh.vertices takes whole arrays, so edits only reach the mesh on this assignment.
            meshTarget.vertices = vs;
        }
    }
    #endregion UpdateAllMeshes scene MeshAtlas, and UpdateMeshTextures

    /// <summary>
    /// Updates all enabled MeshAtlas in the scene that share this original mesh.
    /// </summary>
    public void UpdateAllMeshes()
    {   
        MeshAtlas[] comps = NGUITools.FindActive<MeshAtlas>();
        for (int i = 0, imax = comps.Length; i < imax; ++i)
        {
            MeshAtlas ma = comps[i];
            // Rebuilds every active, enabled MeshAtlas made from the same source mesh, this one
            // included.
            if (ma.enabled && originalMesh == ma.originalMesh)
                ma.UpdateMesh();
        }
    }
    
    /// <summary>
    /// Iterates through all MeshAtlas prefabs in the scene and updates those
    /// whose atlas is related to the currently selected atlas.
    /// </summary>
    public void UpdateMeshTextures()
    {
        MeshAtlas[] comps = NGUITools.FindActive<MeshAtlas>();
        for (int i = 0, imax = comps.Length; i < imax; ++i)
        {
            MeshAtlas ma = comps[i];
            // NGUI's UIAtlas.CheckIfRelated decides which components count as using this atlas;
            // each match is rebuilt.
            if (UIAtlas.CheckIfRelated(atlas, ma.atlas))
                ma.UpdateMesh();
        }
    }
    
    #region Lightmap store, calc UV, Repair/Baking Mode (bakeMode)
    [SerializeField]
	public Vector4 lightmapScale
	{
		get 
		{
			// An all-zero vector counts as unset and becomes identity tiling (scale 1,1, offset
			// 0,0), so lightmap UVs never collapse to one point.
			if (mlightmapScale.magnitude == 0f)
			{
				// Default to identity tiling when no lightmap scale is stored
				mlightmapScale = new Vector4(1.0f, 1.0f, 0f, 0f);
			}
			return mlightmapScale;
		}
		set { mlightmapScale = value;}
	}
    
    /// <summary>
	/// Calulates lightmap UV coordinates for given mesh
	/// </summary>
	public void CalcLightmapUVs()
	{
		Vector4 vLm = lightmapScale;
		
		// Bakes the stored tiling into the copy's uv2: with lightmapScale (0.5, 0.5, 0.25, 0), a
		// source uv2 of (1, 1) becomes (0.75, 0.5).
		Vector2[] retray = (Vector2[])originalMesh.uv2.Clone();
		
		for (int i = 0; i < retray.Length; ++i)
		{
			retray[i].x = (retray[i].x * vLm.x + vLm.z);
			retray[i].y = (retray[i].y * vLm.y + vLm.w);
		}
		
		mesh.uv2 = retray;
	}
    
    /// <summary>
	/// Repairs already baked lightmaps (moves lightmap tiling into the mesh UVs and resets the renderer tiling)
	/// </summary>
	public void RepairMode()
	{
		// Walks all active MeshAtlas components, not just this one; state 1 means tiling lives on
		// the renderer, state 2 means it is baked into uv2.
		MeshAtlas[] comps = NGUITools.FindActive<MeshAtlas>();
		for (int i = 0, imax = comps.Length; i < imax; ++i)
		{
			MeshAtlas ma = comps[i];
			if (ma.repairLightmapState == 1)
			{
				// baked gameObject to false
				ma.gameObject.isStatic = false;
				// bakeMode repair set value
				ma.repairLightmapState = 2;
				
				// The renderer's tiling moves into lightmapScale and the renderer is reset to
				// identity; UpdateMesh then applies it through CalcLightmapUVs, so the lightmap
				// placement is kept.
				ma.lightmapScale = ma.renderer.lightmapTilingOffset;			
				ma.renderer.lightmapTilingOffset = new Vector4(1.0f, 1.0f, 0f, 0f);
				
				ma.UpdateMesh();
			}
		}
	}
	
	/// <summary>
	/// Restores lightmap tiling for the mesh and marks it static for baking
	/// </summary>
	public void BakeMode()
	{
		MeshAtlas[] comps = NGUITools.FindActive<MeshAtlas>();
		for (int i = 0, imax = comps.Length; i < imax; ++i)
		{
			MeshAtlas pl = comps[i];
			if (pl.repairLightmapState == 2)
			{
				// Tiling goes back to the renderer only when it differs from identity (scale below
				// 1 or positive offset).
				if (pl.lightmapScale.x < 1f || pl.lightmapScale.y < 1f || pl.lightmapScale.z > 0f || pl.lightmapScale.w > 0f)
				{
					pl.renderer.lightmapTilingOffset = pl.lightmapScale;
				}
				
				// State is still 2, so UpdateMesh rebuilds uv2 with identity tiling, i.e. the
				// source uv2 unchanged.
				pl.lightmapScale = new Vector4(1.0f, 1.0f, 0f, 0f);
				pl.UpdateMesh();
			}
			
			// Every component, whatever its state, ends at state 1 and static, ready for the next
			// lightmap bake.
			pl.repairLightmapState = 1;
			pl.gameObject.isStatic = true;
		}
	}
    #endregion
}
