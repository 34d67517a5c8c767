/*
 * Runs each rendered camera frame through a shader-backed material and passes the inspector
 * settings to it as shader parameters. Static Change* fields mirror the instance settings. Start
 * and OnValidate copy the instance values into them, and during play Update copies them back, so
 * code that writes the statics changes the effect at runtime. The material is built on first use
 * and destroyed in OnDisable. When the shader lookup finds nothing, frames are copied through
 * unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Camera Filter Pack/AAA/Super Computer")]
public class CameraFilterPack_AAA_SuperComputer : MonoBehaviour {
	public Shader SCShader;
	private Vector4 ScreenResolution;
	private Material SCMaterial;

	/// <summary>
	/// Statics are shared by every instance of the component, so with several instances the last
	/// writer wins.
	/// </summary>
	public static Color ChangeBorderColor;
	public static float ChangeBorderSize=1;
	public static float ChangeSpotSize=2.8f;
	public static float ChangeAlphaHexa=1;
	public static Color ChangeHexaColor;
	public static float ChangeValue;
	public static Vector2 Changecenter;
	public static float ChangeRadius;

	[Range(0.0f, 1.0f)]
	public float _AlphaHexa = 1.0f ; 
	private float TimeX = 1.0f;

	[Range(-20.0f, 20.0f)]
	public float ShapeFormula=10f;
	[Range(0.0f, 6.0f)]
	public float Shape=1f;

	[Range(-4.0f, 4.0f)]
	public float _BorderSize = 1;
	public Color _BorderColor = new Color(0f, 0.2f, 1f, 1f);
	public float _SpotSize = 2.5f;
	public Vector2 center= new Vector2(0f,0f);
	public float Radius=0.77f;

	Material material
	{
		get
		{
			// Built on first access from whatever SCShader holds then. HideAndDontSave keeps it
			// out of the hierarchy and out of saved scenes, which is why OnDisable destroys it
			// explicitly.
			if(SCMaterial==null)
			{
				SCMaterial = new Material(SCShader);
				SCMaterial.hideFlags = HideFlags.HideAndDontSave;	
			}
			return SCMaterial;
		}
	}

	// Use this for initialization
	void Start () 
	{
		Changecenter = center;
		ChangeRadius = Radius;
		ChangeValue = ShapeFormula;
		ChangeAlphaHexa=_AlphaHexa;
		ChangeBorderSize=_BorderSize;
		ChangeBorderColor=_BorderColor;
		ChangeSpotSize=_SpotSize;
		// This replaces any shader assigned in the inspector. If the name is not found, SCShader
		// becomes null and OnRenderImage falls back to a plain copy.
		SCShader = Shader.Find("CameraFilterPack/AAA_Super_Computer");
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}
	}
	void OnRenderImage (RenderTexture sourceTexture, RenderTexture destTexture)
	{
		if (SCShader != null)
		{
			// Time runs at a quarter of real speed and wraps to 0 above 100. Starting from 1, the
			// wrap comes after about 99 × 4 = 396 seconds.
			TimeX+=Time.deltaTime/4;
			if (TimeX>100)  TimeX=0;
			material.SetFloat("_TimeX", TimeX);
			material.SetFloat("_Value", ShapeFormula);
			material.SetFloat("_Value2", Shape);
			material.SetFloat("_PositionX", center.x);
			material.SetFloat("_PositionY", center.y);
			material.SetFloat("_Radius", Radius);
			material.SetFloat("_BorderSize", _BorderSize);
			material.SetColor("_BorderColor", _BorderColor);
			material.SetFloat("_AlphaHexa", _AlphaHexa);
			material.SetFloat("_SpotSize", _SpotSize);
			// The source size is sent in pixels, with z and w left at zero.
			material.SetVector("_ScreenResolution",new Vector4(sourceTexture.width,sourceTexture.height,0.0f,0.0f));
			Graphics.Blit(sourceTexture, destTexture, material);
		}
		else
		{
			Graphics.Blit(sourceTexture, destTexture);
		}
	}

	void OnValidate()
	{
		ChangeValue=ShapeFormula;
		Changecenter = center;
		ChangeRadius = Radius;
		ChangeBorderSize=_BorderSize;
		ChangeBorderColor=_BorderColor;
		ChangeSpotSize=_SpotSize;
		ChangeAlphaHexa=_AlphaHexa;
	}
	void Update ()
	{
		// Update also runs in edit mode because of ExecuteInEditMode, but the statics only
		// overwrite the fields during play.
		if(Application.isPlaying==true)
		{
			ShapeFormula=ChangeValue;
			center = Changecenter;
			Radius = ChangeRadius;
			_BorderSize=ChangeBorderSize;
			_BorderColor=ChangeBorderColor;
			_SpotSize=ChangeSpotSize;
			_AlphaHexa=ChangeAlphaHexa;
		}

	}
	void OnDisable ()
	{
		if(SCMaterial)
		{
			DestroyImmediate(SCMaterial);	
		}
	}
}
