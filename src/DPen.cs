/*
 * Builds a round brush mask twice the requested size, 1 at the center fading to 0 at the rim, with
 * softness setting the falloff curve.
 */
using UnityEngine;

public class DPen
{
    public float[] pixels;
    public int w;
    public int h;
    public void Gen(float softness, int W,int H)
    {
        w=W*2; h=H*2; 
        pixels = new float[w*h];
        for (int i = 0; i < w; i++)
        {
            for (int j = 0; j < h; j++)
            {
                float kx = ((float)i/(w-1))*2f-1f;
                float ky = ((float)j/(h-1))*2f-1f;
                float a=0;
                // The exponent is 100 * (1 - softness) + 1: softness 1 gives a linear cone,
                // softness 0 gives 101, a nearly flat disc with a sharp rim.
                if(kx*kx+ky*ky<=1f)
                    a = 1f-Mathf.Pow(
                        Mathf.Sqrt(kx*kx+ky*ky)
                        ,(100*(1f-softness))+1f);
                        
                pixels[i+j*w] = a;
            }
        }
    }

    public DPen(){}
    public DPen(int w,int h,float soft){
        Gen(soft,w,h);
    }
}
