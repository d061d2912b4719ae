/*
 * Reduces numerator/denominator to lowest terms on each Update, including in the editor, by
 * dividing out common factors no larger than maxModNumber.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ModNumbers : MonoBehaviour {

	public int numerator;// 分子
	public int denominator;//分母

	public int maxModNumber = 100;

	public int resultNumerator;// 分子
	public int resultDenominator;//分母

	// Update is called once per frame
	void Update () {
		CaculeteFraction ();
	}


	public int GetMaxMod(ref int a,ref int b,int countLenght){ 
		for (int i = countLenght; i >= 1; i--) {
			if( a % i == 0 && b % i == 0) {
				a = a / i;
				b = b / i;
				return i;
			}
		}
		return 1;
	}

	[ContextMenu("CaculeteFraction")]
	public void CaculeteFraction(){
		resultNumerator = numerator;
		resultDenominator = denominator;
		// Both zero is skipped because every divisor divides 0. Example: 12/18 divides by 6 to
		// give 2/3, then only 1 is found and the loop stops.
		while ((resultNumerator != 0 || resultDenominator != 0) && GetMaxMod (ref resultNumerator, ref resultDenominator, maxModNumber) != 1) {
		}
	}
}
