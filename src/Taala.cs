/*
 * Adds a click track inside the audio filter callback: a decaying sine is written to every channel
 * of each buffer, with one tick per beat at bpm. Two counters with lengths signatureHi1 and
 * signatureHi2 each scale a tick down by 0.2 when they wrap, so both cycles mark their starts with
 * softer ticks.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Taala : MonoBehaviour
{
    private int accent1,accent2;
	public double bpm = 140.0;
	public float gain = 0.5f;
	public int signatureHi1 = 4;
    public int signatureHi2 = 5;
    public int signatureLo = 4;

    private double nextTick = 0.0; // sample count when next tick should play, initialized on start
	private float amp = 0f;
	private float phase = 0f;
	private double sampleRate = 0.0;
	private bool running = false;

	void Start()
	{
        accent1 = signatureHi1;
        // Because the counters start at their maximum, the first tick wraps both of them and plays
        // at amplitude 0.04.
        accent2 = signatureHi2;

        double startTick = AudioSettings.dspTime;
		sampleRate = AudioSettings.outputSampleRate;
		//samples till next tick
		nextTick = startTick * sampleRate;
		running = true;
	}


	void OnAudioFilterRead(float[] data, int channels)
	{
		if (!running)
			return;


        // At 48000 Hz, 140 bpm and signatureLo 4, this is 48000 * 60 / 140 ≈ 20571 samples per
        // tick; signatureLo 8 halves that.
        double samplesPerTick = sampleRate * 60.0 * 4/signatureLo / bpm  ;
		double sample = AudioSettings.dspTime * sampleRate;
		int dataLen = data.Length / channels;
		int n = 0;
		while (n < dataLen)
		{
			float x = gain * amp * Mathf.Sin(phase);
			int i = 0;
			while (i < channels)
			{
				data[n * channels + i] += x;
				//channels are alternated in data
				i++;
			}
			while (sample + n >= nextTick)
			{
				nextTick += samplesPerTick;
				amp = 1.0f;
                accent1++;
                if(accent1 > signatureHi1)
                {
                    accent1 = 1;
                    amp *= 0.2f;
                }
                accent2++;
                if (accent2 > signatureHi2)
                {
                    accent2 = 1;
                    amp *= 0.2f;
                }
			}
			// The phase advances in proportion to amp, so the pitch drops as the click decays by
			// 0.993 each sample.
			phase += amp * 0.3f;
			amp *= 0.993f;
            n++;
		}
	}
}
