/*
 * Implements an HSB color picker built around the Color32 in ColorValue. Every hue, saturation,
 * brightness or RGB setter turns its input into a Color32 and calls SetColorValue, and the
 * ColorValue setter re-derives all six integer channels from that color. SetColorValue can then
 * move the hue arrow and the saturation/brightness dot, and can redraw the saturation/brightness
 * square for the current hue, before copying the channels back into the input fields. Start builds
 * the vertical hue strip before applying the serialized color, and while inChangeSlotFlag is set,
 * Update drags the hue arrow with the pointer.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class ColorSlot : MonoBehaviour {
	[SerializeField]
	private int _h; //色相
	public InputField hInputField; 
	/// <summary>
	/// Anchored positions of the hue 0 and hue maxH ends of the strip; a dragged hue is read back
	/// from their y values only, so they must differ in y.
	/// </summary>
	public Vector3 hArrowBeginPositon; 
	public Vector3 hArrowEndPosition; 
	public RectTransform hArrowTransform; 
	/// <summary>
	/// Anchored corners of the square: x runs saturation 0..100 and y runs brightness 0..100.
	/// </summary>
	public Vector3 svDotBeginPositon; 
	public Vector3 svDotEndPosition; 
	public RectTransform svDotTransform; 
	[SerializeField]
	private int _s; //饱和度
	public InputField sInputField;
	[SerializeField]
	private int _v; //亮度
	public InputField vInputField;
	[SerializeField]
	private int maxH = 359;
	[SerializeField]
	private int _r; //红色
	public InputField rInputField;
	[SerializeField]
	private int _g; //绿色
	public InputField gInputField;
	[SerializeField]
	private int _b; //蓝色
	public InputField bInputField;
	public int maxRgb = 255;
	[SerializeField]
	private bool _inChangeSlotFlag;
	[SerializeField]
	private bool _inChangeColorFlag;

	public int h{
		get{ 
			return _h; 
		}
		set{ 
			// Passes false for moving markers, so a drag leaves the arrow where the pointer put
			// it, and true to redraw the square, whose pixels depend on hue. Hue is then re-read
			// from the RGB result, so a hue set while s or v is 0 reads back as 0.
			SetColorValue (HSB2Color32 (value, s, v), false, true); 
		}
	}

	public void SetH(InputField targetInput)
	{
		h = GetIntValue (targetInput, h, maxH);
	}

	public int s{
		get{ 
			return _s; 
		}
		set{ 
			// Moves the markers but skips the redraw, since the square's pixels depend only on
			// hue; v below does the same.
			SetColorValue (HSB2Color32 (h, value, v), true, false); 
		}	
	}

	public void SetS(InputField targetInput)
	{
		s = GetIntValue (targetInput, s);
	}

	public int v{
		get{ 
			return _v; 
		}
		set{ 
			SetColorValue (HSB2Color32 (h, s, value), true); 
		}	
	}

	public void SetV(InputField targetInput)
	{
		v = GetIntValue (targetInput, v); 
	}

	public int r{
		get{ 
			return _r; 
		}
		set{ 
			SetColorValue (RGB2Color32 (value, g, b), true);  
		}	
	}

	public void SetR(InputField targetInput)
	{
		r = GetIntValue (targetInput, r);  
	}

	public int g{
		get{ 
			return _g; 
		}
		set{ 
			SetColorValue (RGB2Color32 (r, value, b), true);  
		}	
	}

	public void SetG(InputField targetInput)
	{
		g = GetIntValue (targetInput, g);  
	}

	public int b{
		get{ 
			return _b; 
		}
		set{ 
			SetColorValue (RGB2Color32 (r, g, value), true);  
		}		
	}

	public void SetB(InputField targetInput)
	{
		b = GetIntValue (targetInput, b);  
	}

	/// <summary>
	/// Empty text or "0" gives 0, unparsable text keeps the current value, and the result is
	/// clamped to 0..maxValue (maxRgb when none is given; hue passes maxH).
	/// </summary>
	public int GetIntValue(InputField targetInput,int defaultValue,int maxValue = -1){
		// A null field returns defaultValue as given, without the clamp.
		if (targetInput != null) {
			int tempTargetValue = defaultValue;
			if(targetInput.text.Length == 0 || targetInput.text == "0"){
				defaultValue = 0;
			}else if( int.TryParse(targetInput.text,out tempTargetValue ) ){
				defaultValue = tempTargetValue;
			}
			defaultValue = Mathf.Clamp(defaultValue,0,maxValue < 0 ? maxRgb : maxValue);	
		}
		return defaultValue;
	}

	public void SetIntValue(InputField targetInput,int targetValue){
		// Writes only when the shown text differs, so a field that already matches is left
		// untouched.
		if(targetInput != null && targetInput.text.CompareTo (targetValue.ToString ()) != 0)
			targetInput.text = targetValue.ToString ();
	}

	public bool inChangeSlotFlag {
		get {
			return _inChangeSlotFlag;
		}
		set {
			_inChangeSlotFlag = value;
		}
	}

	public bool inChangeColorFlag {
		get {
			return _inChangeColorFlag;
		}
		set {
			_inChangeColorFlag = value;
		}
	}

	[SerializeField]
	private Color32 _ColorValue; //颜色
	public Image ColorImage;
	public Texture2D colorTexture;
	public Texture2D slotTexture;
	public Image colorTextureImage;
	public Image slotTextureImage;

	public Color32 ColorValue{
		get{ 
			return _ColorValue; 
		}
		set{
			_ColorValue = value;
			if(ColorImage != null){
				ColorImage.color = _ColorValue;
			}
			_r = _ColorValue.r;
			_g = _ColorValue.g;
			_b = _ColorValue.b;
			// Example: (255,128,0) has max 255 and min 0, giving brightness 100, saturation 100
			// and hue 128*60/255 = 30.1, stored as 30; all three are truncated, not rounded.
			float[] tempHsb = rgb2hsb (r,g,b);
			_h = (int)(tempHsb [0]);
			_s = (int)(tempHsb [1] * 100f);
			_v = (int)(tempHsb [2] * 100f);
		}
	}

	public Color32 SetColorValue(Color32 newColorValue,bool updateDotTransform = true,bool updateColorTextureFlag = false){
		ColorValue = newColorValue; 
		if (updateDotTransform) {
			// The arrow sits at h's share of maxH; for example, h 180 lies 180/359 of the way,
			// just past halfway.
			hArrowTransform.anchoredPosition = Vector3.Lerp (hArrowBeginPositon, hArrowEndPosition, h * 1f / maxH);
			svDotTransform.anchoredPosition = new Vector3 (Mathf.Lerp (svDotBeginPositon.x, svDotEndPosition.x, s / 100f), Mathf.Lerp (svDotBeginPositon.y, svDotEndPosition.y, v / 100f), 0f);
		}

		if (updateColorTextureFlag) {
			GetColorTexture ();
		}
		UpdateInputField ();
		return _ColorValue; 
	}

	public void UpdateInputField(){
		SetIntValue (hInputField, h);
		SetIntValue (sInputField, s);
		SetIntValue (vInputField, v);

		SetIntValue (rInputField, r);
		SetIntValue (gInputField, g);
		SetIntValue (bInputField, b);
	}

	void Start () {
		// The hue strip does not depend on the color; the square is drawn for the serialized
		// color's hue by the true flag below.
		GetSlotTexture ();
		SetColorValue (ColorValue, true, true);
	}

	void Update () {
		if (inChangeSlotFlag) {
			OnUpdateHueColorTransform ();
		}
	}

	[ContextMenu("GetColorTexture")]
	public void GetColorTexture(){
		// The previous texture and the sprite made from it are destroyed, so a hue drag, which
		// redraws every frame, leaves none behind.
		if (colorTexture != null) {
			if (colorTextureImage != null && colorTextureImage.sprite != null && colorTextureImage.sprite.texture == colorTexture) {
				Destroy (colorTextureImage.sprite);
			}
			Destroy (colorTexture);
		}
		int tempMaxRgb = maxRgb;
		// One pixel per step from 0 to maxRgb on each axis, which makes 256 by 256 with the
		// default of 255.
		colorTexture = new Texture2D (tempMaxRgb + 1, tempMaxRgb + 1);
		for (int i = 0; i <= tempMaxRgb; i++) {
			for (int j = 0; j <= tempMaxRgb; j++) {
				// Column i gives saturation and row j gives brightness as integer percentages; for
				// example, i = 128 gives 128*100/255 = 50.
				int tempV = j * 100 / tempMaxRgb;
				int tempS = i * 100 / tempMaxRgb;
				colorTexture.SetPixel (i, j, HSB2Color32 (h, tempS, tempV)); 
			}
		}
		colorTexture.Apply ();
		if (colorTextureImage != null) {
			colorTextureImage.sprite = Texture2DefaultSprite (colorTexture);
		}
	}

	[ContextMenu("GetSlotTexture")]
	public void GetSlotTexture(){
		int tempH = 0;
		int tempIndex = 0;
		// Six pixels wide, with one row per whole hue from 0 to maxH, each painted at full
		// saturation and brightness.
		slotTexture = new Texture2D (6, maxH + 1);
		while (true) {
			SetSlotTextureIndex (tempIndex,HSB2Color32 (tempH, 100, 100));
			if (tempH >= maxH) {
				break;
			}
			tempH++;
			tempIndex++;
		} 
		slotTexture.Apply();
		if (slotTextureImage != null) {
			slotTextureImage.sprite = Texture2DefaultSprite (slotTexture);
		}
	}

	public static Sprite Texture2DefaultSprite(Texture2D targetTexture){
		return Sprite.Create (targetTexture, new Rect (0, 0 , targetTexture.width, targetTexture.height), Vector2.one * 0.5f);
	}

	public void SetSlotTextureIndex(int index,Color32 color){
		for (int i = 0; i < slotTexture.width; i++) {
			slotTexture.SetPixel (i, index, color);
		}
	}
	/// <summary>  将RGB颜色值转换为HSB颜色值  </summary>  
	public float[] rgb2hsb(int rgbR, int rgbG, int rgbB)  
	{  
		//规则RGB数据  
		rgbR = Mathf.Clamp(rgbR,0,255);  
		rgbG = Mathf.Clamp(rgbG,0,255);  
		rgbB = Mathf.Clamp(rgbB,0,255);  
		//定义除数（颜色转换中的规定数据）  
		List<int> rgbList = new List<int>();  
		rgbList.Add(rgbR);  
		rgbList.Add(rgbG);  
		rgbList.Add(rgbB);  
		rgbList.Sort();  
		int maxValue = rgbList[2];  
		int minValue = rgbList[0];  
		//获取亮度  
		float hsbB = maxValue / 255f;  
		//获取饱和度  
		float hsbS = maxValue == 0 ? 0 : (float)(maxValue - minValue) / maxValue;  
		//获取色相  
		float hsbH = 0;
		if (maxValue == minValue) {
			//当最大值与最小值相等时，色相为0
			hsbH = 0;
		} else if (maxValue == rgbR && rgbG >= rgbB) {
			hsbH = ((rgbG - rgbB) * 60f) / (maxValue-minValue);
		} else if (maxValue == rgbR && rgbG < rgbB) {
			// Red is largest but blue exceeds green, so the negative angle wraps: (255,0,128)
			// gives -30.1 + 360 = 329.9.
			hsbH = ((rgbG - rgbB) * 60f) / (maxValue-minValue) + 360f;
		} else if (maxValue == rgbG) {
			hsbH = ((rgbB - rgbR) * 60f) / (maxValue - minValue) + 120f;
		} else if (maxValue == rgbB) {
			hsbH = ((rgbR - rgbG) * 60f) / (maxValue - minValue) + 240f;
		}  
		return new float[] {hsbH,hsbS,hsbB};  
	}  
	/// <summary>  
	/// 将RGB颜色值转换成color对象
	/// </summary>  
	public Color32 RGB2Color32(int rgbR, int rgbG, int rgbB)  
	{  
		// The byte cast does not clamp, so callers keep channels within 0..255, as GetIntValue
		// does for typed values.
		return new Color32((byte)rgbR, (byte)rgbG, (byte)rgbB, 255);  
	}  

	/// <summary>  
	/// 将hsb颜色模式转换为rgb  
	/// </summary>  
	/// <param name="h">H色调，范围为0-maxH</param>  
	/// <param name="s">s饱和度，范围为0.0-1.0</param>  
	/// <param name="v">亮度，范围为0.0-1.0</param>  
	/// <returns>int整型数组，返回转换后的rgb颜色值</returns>  
	public int[] hsb2rgb(float h, float s, float v)  
	{  
		// Clamping keeps hue non-negative, so the % 6 sector index below stays within 0..5.
		h = Mathf.Clamp(h,0,maxH);
		s = Mathf.Clamp(s,0,1);
		v = Mathf.Clamp(v,0,1);
		float r =0 , g=0 , b=0;  
		int i = (int) ((h/60) % 6);  
		float f = h/60 - i;  
		float p = v * (1- s);  
		float q = v * (1- f*s);  
		float t = v*(1- (1-f)*s);  
		// The sector picks which channel is full (v), lowest (p) or ramping (q, t); for example, h
		// 30, s 1, v 1 gives i 0, f 0.5, t 0.5 and so (255,127,0).
		switch (i)  
		{  
		case 0: r = v; g = t; b = p; break;  
		case 1: r = q; g = v; b = p; break;  
		case 2: r = p; g = v; b = t; break;  
		case 3: r = p; g = q; b = v; break;  
		case 4: r = t; g = p; b = v; break;  
		case 5: r = v; g = p; b = q; break;  
		default:break;  
		}  
		// Channels are truncated, so a round trip can drift by one: (255,128,0) reads as hue 30,
		// which converts back with green 127.
		return new int[] {(int)(r * 255d), (int)(g * 255d), (int) (b * 255d)};  
	}

	public Color32 HSB2Color32(int h,int s,int v){
		return HSB2Color32 (h/1f, s / 100f, v / 100f);
	}

	/// <summary>  
	/// 将HSB颜色值转换成color对象  
	/// </summary>  
	public Color32 HSB2Color32(float h, float s, float v)  
	{  
		int[] tempRgb = hsb2rgb(h, s, v);  
		return RGB2Color32(tempRgb[0], tempRgb[1], tempRgb[2]);  
	}  

	//更新左边的色相数据
	public void OnUpdateHueColorTransform(){
		CheckRectTransformPosition (hArrowTransform, Input.mousePosition,hArrowBeginPositon,hArrowEndPosition);
		// Only the arrow's y is used: halfway between the ends gives 0.5 * 359 = 179 after
		// truncation, and the h setter then leaves the arrow at the pointer.
		h = (int)((hArrowTransform.anchoredPosition.y - hArrowBeginPositon.y) / (hArrowEndPosition.y - hArrowBeginPositon.y) * maxH);
	}

	//更新右侧选择框的饱和度和亮度数据
	public void OnUpdateColorTransform(){
		CheckRectTransformPosition (svDotTransform, Input.mousePosition,svDotBeginPositon,svDotEndPosition);
		_s = (int)((svDotTransform.anchoredPosition.x - svDotBeginPositon.x) / (svDotEndPosition.x - svDotBeginPositon.x) * 100d);
		_v = (int)((svDotTransform.anchoredPosition.y - svDotBeginPositon.y) / (svDotEndPosition.y - svDotBeginPositon.y) * 100d);
		// Passing false keeps the dot at the pointer; _s and _v are then re-derived from the
		// resulting color.
		SetColorValue (HSB2Color32 (h, _s , _v), false);
	}

	public void CheckRectTransformPosition(RectTransform targetTransform, Vector3 targetWorldPosition, Vector3 beginLimit, Vector3 endLimit){
		// Input.mousePosition is in screen pixels and is applied as a world position. Each axis of
		// the anchored position is then clamped, so the limits must be given lower first.
		targetTransform.position = targetWorldPosition;
		Vector3 clampedPosition = targetTransform.anchoredPosition;
		clampedPosition.x = Mathf.Clamp (clampedPosition.x, beginLimit.x, endLimit.x);
		clampedPosition.y = Mathf.Clamp (clampedPosition.y, beginLimit.y, endLimit.y);
		clampedPosition.z = Mathf.Clamp (clampedPosition.z, beginLimit.z, endLimit.z);
		targetTransform.anchoredPosition = clampedPosition;
	}

	public void PickColorResult(Color32 result){

	}

	public IEnumerator GetPixelColor(Action<Color32> callback)  
	{
		// Must be run through StartCoroutine; waiting for the end of the frame lets ReadPixels
		// copy the finished frame from the screen.
		yield return new WaitForEndOfFrame();
		Rect rect = new Rect(0, 0, Screen.width, Screen.height);
		Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		screenShot.ReadPixels(rect, 0, 0);
		screenShot.Apply();
		// Samples the captured screen at the pointer's pixel, then destroys the capture before
		// invoking the callback.
		Color32 pixelColor = screenShot.GetPixel((int)Input.mousePosition.x, (int)Input.mousePosition.y);
		Destroy(screenShot);
		if (callback!=null){
			callback(pixelColor);
		}
	}
}
