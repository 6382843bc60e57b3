/*
 * Scores a drawing against a reference texture by comparing palette indices on a small grid.
 * SetTexture builds the palette, maps the texture to one index per cell and sets the starting
 * score. SetColor then picks a palette index for the pen, and DrawLine writes that index into a
 * hard-edged line while drawPixel keeps the count of cells matching the reference. getCalif turns
 * that count into a fraction of all cells.
 */
using System.Collections.Generic;
using UnityEngine;

public class DFillTester
{

    /// <summary>
    /// pixels holds the drawn palette index per cell and image_pixels the reference index; index 0
    /// is the transparent entry, so a new drawing is blank.
    /// </summary>
    int[] pixels;
    int[] image_pixels;
    int w = 64;
    int h = 64;
    float p_w;

    int pen_color;

    /// <summary>
    /// Color distance below which a texture pixel joins an existing palette entry.
    /// </summary>
    public float th = 0.3f;

    List<Color> colors;

    /// <summary>
    /// valid_pixels counts cells whose drawn index equals the reference; blank_pixels is that count
    /// for an empty drawing, restored by Clear.
    /// </summary>
    int valid_pixels;
    int blank_pixels;

    public Color [] getColors(){return colors.ToArray();}
    public float getCalif(){
        return (float)valid_pixels/pixels.Length;
    }
    float dis(Color a,Color b){
        return Mathf.Sqrt(
            (a.r-b.r)*(a.r-b.r)+
            (a.g-b.g)*(a.g-b.g)+
            (a.b-b.b)*(a.b-b.b)+
            (a.a-b.a)*(a.a-b.a));
    }

    //Recreate canvas
    public DFillTester(int w, int h, float bw)
    {
        this.w = w;
        this.h = h;
        p_w = bw;
        pixels = new int[w*h];
        image_pixels = new int[w*h];
    }
    
    public void DrawLineF(Vector2 a,Vector2 b)
    {
        DrawLine(new Vector2(
            a.x*w,
            a.y*h),
            new Vector2(
            b.x*w,
            b.y*h));
    }

    public void DrawLine(Vector2 o,Vector2 bb)
    {
        //Begin and end pixels
        Vector2 d = bb-o;

        //Dot product to avoid sqrt
        float dd = Vector2.Dot(d,d);

        //Iterate only in line surroundings
        int xmi = Mathf.FloorToInt(Mathf.Min(o.x,bb.x)-p_w);
        int xma = Mathf.CeilToInt(Mathf.Max(o.x,bb.x)+p_w);
        int ymi = Mathf.FloorToInt(Mathf.Min(o.y,bb.y)-p_w);
        int yma = Mathf.CeilToInt(Mathf.Max(o.y,bb.y)+p_w);

        //Avoid out of limits
        if(xmi<0)xmi=0;
        if(ymi<0)ymi=0;
        if(xma>w-1)xma=w-1;
        if(ymi>h-1)ymi=h-1;
        if(xma<0)xma=0;
        if(yma<0)yma=0;
        if(xma>w-1)xma=w-1;
        if(yma>h-1)yma=h-1;

        //Draw all pixels
        if(dd==0d)dd=1f;
        for(int i=xmi;i<=xma;i++)
            for(int j=ymi;j<=yma;j++){
                Vector2 p = new Vector2((float)(i)+0.5f,(float)(j)+0.5f);
                float t = Mathf.Clamp01(
                    Vector2.Dot(p-o,d)/dd
                    );
                Vector2 h = o+d*t;
                // Hard edge: a cell is painted only when its center lies closer than p_w - 1 to
                // the segment.
                if((p-h).magnitude<p_w-1){
                    drawPixel(i+j*w);
                }
            }
    }

    /// <summary>
    /// Snaps the color to the nearest palette entry; requires SetTexture first because colors
    /// starts null.
    /// </summary>
    public void SetColor(Color tc){
        int best = 0;
        float bestv = 100000f;
        for(int i=0;i<colors.Count;i++){
            float d = 
                dis(tc,colors[i]);
            if(d<bestv){
                bestv=d;
                best = i;
            }
        }
        pen_color = best;
    }

    //Clear canvas
    public void Clear()
    {
        for (int i = 0; i < pixels.Length; i++)
            pixels[i] = 0;
        valid_pixels = blank_pixels;
    }

    /// <summary>
    /// Keeps valid_pixels exact without rescanning: overwriting a matching cell loses one, writing
    /// the reference index into a non-matching cell gains one, and repainting with the same index
    /// changes nothing.
    /// </summary>
    private void drawPixel(int i){
        if(pen_color!=pixels[i]){
            if(pixels[i]==image_pixels[i]){
                valid_pixels--;
            }else if(pen_color==image_pixels[i]){
                valid_pixels++;
            }
        pixels[i] = pen_color;
        }
    }

    public void SetTexture(Texture2D texture){

        var colors0 = texture.GetPixels();
        colors = new List<Color>();
        List<int> count = new List<int>();
        count.Add(0);
        colors.Add(new Color(0f,0f,0f,0f));
        // Greedy clustering: pixels with alpha below 0.1 go to entry 0, others to the first entry
        // within th, or else to a new entry. Each entry keeps a running mean: with mean 0.4 over
        // one pixel, adding 0.6 gives (0.6 + 0.4) / 2 = 0.5.
        for(int i=0;i<colors0.Length;i++){
            int group = -1;
            if(colors0[i].a<0.1f){
                group = 0;
            }
            for(int ee = 0; group==-1 && ee<count.Count;ee++){
                if(dis(colors0[i],colors[ee])<th){
                    group = ee;
                }
            }
            if(group==-1){
                group = count.Count;
                count.Add(0);
                colors.Add(new Color(0f,0f,0f,0f));
            }
            colors[group] = (colors0[i]+colors[group]*count[group])/(1+count[group]);
            count[group]+=1;
        }
        
        valid_pixels = 0;

        for (int i = 0; i < w; i++) {
            for (int j = 0; j < h; j++) {
                // Dividing by w - 1 and h - 1 puts the first and last samples on the texture's
                // edges; cells with alpha below 0.1 stay at index 0 and already match a blank
                // drawing.
                Color c = texture.GetPixelBilinear((float)i/(w-1),(float)j/(h-1));
                int best = 0;
                float bestv = 100000f;
                if(c.a>=0.1f){
                    for(int a=0;a<count.Count;a++){
                        float d = dis(c,colors[a]);
                        if(d<bestv){
                            bestv=d;
                            best = a;
                        }
                    }
                }
                image_pixels[i+j*w] = best;
                if(best==0){
                    valid_pixels++;
                }
            }
        }
        blank_pixels = valid_pixels;
    }
}
