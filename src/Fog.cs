/*
 * Builds a texture matching the mask sprite's size, makes every pixel opaque, then cuts
 * transparent round holes around a player position and passes the result to the mask material as
 * "_RendTex". DrawPictures must run before DrawMask, because it creates the texture that DrawMask,
 * Draw, plotC and Transparent all write into. DrawMask turns the player position into a pixel
 * center. Draw walks a midpoint circle over one octant, and plotC clears vertical pixel runs for
 * the mirrored points so that the hole comes out filled.
 */
using UnityEngine;
public class Fog : MonoBehaviour {
    //遮罩贴图，返回绘制遮罩的Texture2D
    Texture2D texRender;
    // 盖上去游戏对象（遮罩）
    public SpriteRenderer mask;
    // 盖住的游戏对象（底图）
    public SpriteRenderer map;
    public float playx;//人物所在位置x
    public float playy;//人物所在位置y
    public float playWide;//窗口宽度
    public float playHigh;//窗口高度
    void Awake()
    {

    }
    
    //初始化遮罩贴图和底图
    public void DrawPictures()
    {
        // The size is the sprite's world bounds cut down to whole numbers, so bounds of 20.7 by
        // 10.2 give a 20 by 10 texture.
        texRender = new Texture2D(
            (int)mask.GetComponent<SpriteRenderer>().bounds.size.x,
            (int)mask.GetComponent<SpriteRenderer>().bounds.size.y,
            TextureFormat.ARGB32, true);

        // Reset sets each pixel's alpha to 1, so the holes are cut into a fully opaque mask.
        Reset();
    }

    public void DrawMask(int num)
    {
        // Adding half the texture size moves a position centered on the origin into pixel
        // coordinates. Only the height sets the radius: with playHigh 10 and num 1 the height is
        // 30 and the radius is 15.
        Draw(new Rect(playx+texRender.width/2, playy+ texRender.height/2, playWide * (2+num), playHigh*(2+num)));
    }

    //绘制外层椭圆
    void Draw(Rect rect)
    {
        //绘制核心
        int x, p;
        //椭圆的高的一半
        int yradius = Mathf.Abs((int)rect.yMin - (int)rect.yMax) / 2;
        // The circle's decision value starts at 3 minus twice the radius, so a radius of 15 gives
        // -27.
        p = 3 - (2 * (Mathf.Abs((int)rect.yMin - (int)rect.yMax) / 2));
        //绘制椭圆部分
        for (x = 0; x <= yradius; x++)
        {
            plotC(x, yradius, (int)rect.x, (int)rect.y);
            // A negative value keeps y. Otherwise y steps inward, which keeps the traced points on
            // the circle's edge.
            if (p < 0)
            {
                p += 4 * x + 6;
            }
            else
            {
                p += 4 * (x - yradius) + 10;
                yradius--;
            }
        }

        // Apply uploads the SetPixel changes; until it runs, the cleared pixels do not show.
        texRender.Apply();
        mask.material.SetTexture("_RendTex", texRender);
    }

    //绘制透明区域
    void plotC(int x, int y, int xc, int yc)
    {       
        int start, x1, x2;
        // This picks the lower end of the run. When y is 0 the else branch makes start equal the
        // end, so no pixels are cleared.
        if (yc + y > yc - y)
        {
            x1 = xc + x;
            start = yc - y;
            x2 = yc + y;
        }
        else
        {
            x1 = xc + x;
            start = yc + y;
            x2 = yc - y;
        }
        Transparent(x1, start, x2);
        if (yc + y > yc - y)
        {
            x1 = xc - x;
            start = yc - y;
            x2 = yc + y;
        }
        else
        {
            x1 = xc - x;
            start = yc + y;
            x2 = yc - y;
        }
        Transparent(x1, start, x2);
        if (yc + x > yc - x)
        {
            x1 = xc + y;
            start = yc - x;
            x2 = yc + x;
        }
        else
        {
            x1 = xc + y;
            start = yc + x;
            x2 = yc - x;
        }
        Transparent(x1, start, x2);
        if (yc + x > yc - x)
        {
            x1 = xc - y;
            start = yc - x;
            x2 = yc + x;
        }
        else
        {
            x1 = xc - y;
            start = yc + x;
            x2 = yc - x;
        }
        Transparent(x1, start, x2);
    }

    //图片透明度设置为0
    public void Transparent(int temporaryX, int temporaryY1, int temporaryY2)
    {
        // The end row is excluded, and any pixel outside the texture is skipped instead of
        // written.
        for (int j = temporaryY1; j < temporaryY2; j++)
        {
            if(j < texRender.height && j >= 0 && temporaryX < texRender.width && temporaryX >= 0)
            {
                Color tmpColor = texRender.GetPixel(temporaryX, j);
                tmpColor.a = 0;
                texRender.SetPixel(temporaryX, j, tmpColor);
            }
        }
    }

    //初始化遮罩贴图的显示
    void Reset()
    {
        for (int i = 0; i < texRender.width; i++)
        {
            for (int j = 0; j < texRender.height; j++)
            {
                Color tmpColor = texRender.GetPixel(i, j);
                tmpColor.a = 1;
                texRender.SetPixel(i, j, tmpColor);
            }
        }
        texRender.Apply();
        mask.material.SetTexture("_RendTex", texRender);
    }
}
