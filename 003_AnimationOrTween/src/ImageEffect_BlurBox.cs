/*
 * Camera image effect that blurs the rendered frame at reduced resolution. Start looks up the
 * shader. If image effects or the shader are not supported, it writes the reason to a child label
 * and disables the component. OnRenderImage copies the source into a temporary texture one eighth
 * its size, runs two four-tap passes with growing offsets, and blits the result to the
 * destination. The material is created from BlurBoxShader on first use and destroyed in OnDisable.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
[AddComponentMenu("NortaDex/ImageEffect/Blurbox")]
public class ImageEffect_BlurBox : MonoBehaviour
{
	public Shader BlurBoxShader;
	private Material BlurBoxMaterial = null;
	[Range(0.0f, 1.0f)]
	public float BlurSize = 0.5f;
	[Range(0.0f, 1.0f)]
	public float OffsetSize = 0.5f;

	/// <summary>
	/// The material is created on first access, after Start has assigned the shader.
	/// HideAndDontSave keeps it out of the scene and out of saving, which is why OnDisable destroys
	/// it itself.
	/// </summary>
	private Material material {
		get {
			if (BlurBoxMaterial == null) {
				BlurBoxMaterial = new Material(BlurBoxShader);
				BlurBoxMaterial.hideFlags = HideFlags.HideAndDontSave;
			}
			return BlurBoxMaterial;	
		}
	}
	
	
	// Use this for initialization
	void Start ()
	{
	    BlurBoxShader = Shader.Find ("NortaDex/ImageEffect/Unlit/BlurBox");
		if (!SystemInfo.supportsImageEffects) {
            UILabel uiL = gameObject.transform.FindChild("BlurLabel").GetComponent<UILabel>();
            uiL.text = "SystemInfo.supportsImageEffects is false!!";
			enabled = false;
			return;
		}
		if (!BlurBoxShader || !BlurBoxShader.isSupported) {
            UILabel uiL = gameObject.transform.FindChild("BlurLabel").GetComponent<UILabel>();
            uiL.text = "!BlurBoxShader || !BlurBoxShader.isSupported!!!!!";
			enabled = false;
			return;
		}
	}

	public void FourTapCone(RenderTexture source,RenderTexture dest,int iteration)
	{
		// The offset grows with each pass: with BlurSize 0.5 and OffsetSize 0.5, pass 0 samples at
		// 0.5 and pass 1 samples at 1.0.
		float  halfBlur = BlurSize * iteration + OffsetSize;

		Graphics.BlitMultiTap(source, dest, material,
		                      new Vector2(-halfBlur, -halfBlur),
		                      new Vector2(-halfBlur,  halfBlur),
		                      new Vector2( halfBlur,  halfBlur),
		                      new Vector2( halfBlur, -halfBlur)
		                      );
	}

	void DownSample4x (RenderTexture source, RenderTexture dest) {
		float off = 1.0f;
		Graphics.BlitMultiTap (source, dest, material,
		                       new Vector2(-off, -off),
		                       new Vector2(-off, off),
		                       new Vector2( off,  off),
		                       new Vector2( off, -off)
		                       );
	}
	
	void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
	{
		if (BlurSize != 0 && BlurBoxShader != null) {
			// Each dimension is divided by eight, so a 1920 by 1080 frame is blurred in a 240 by
			// 135 texture.
			int rtW = sourceTexture.width / 8;
			int rtH = sourceTexture.height / 8;

			RenderTexture rt = RenderTexture.GetTemporary (rtW, rtH, 0);

			DownSample4x (sourceTexture, rt);
			
			for (int i = 0; i < 2; ++i)
			{
				RenderTexture rt2 = RenderTexture.GetTemporary(rtW, rtH, 0);
				FourTapCone(rt, rt2, i);
				// The previous texture is released once the pass has written rt2, so only one
				// temporary is held between passes.
				RenderTexture.ReleaseTemporary(rt);
				rt = rt2;
			}
			
			// The final blit scales the small blurred texture back up to the destination size.
			Graphics.Blit(rt, destTexture);
			
			RenderTexture.ReleaseTemporary(rt);

		} else {
			Graphics.Blit (sourceTexture, destTexture);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnDisable() {
		if (BlurBoxMaterial) {
			DestroyImmediate(BlurBoxMaterial);
		}
	}
}
