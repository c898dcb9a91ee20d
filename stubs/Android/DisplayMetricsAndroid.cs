// Stand-in for DisplayMetricsAndroid, which asks an Android device for its display metrics: there is
// no device here, so the scaled density is that of a common phone.
public static class DisplayMetricsAndroid {
	public static float ScaledDensity = 2f;
}
