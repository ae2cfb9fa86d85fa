/// <summary>
/// Holds a width-by-height grid of Pixel values, each a value and an alpha, in one flat row-major
/// array. The sized constructor fills every cell with zeros. The parameterless constructor only
/// sets isNull, and SetToNull sets it without clearing the array or the sizes.
/// </summary>
[System.Serializable]
public class PixelTexture
{
    public PixelTexture ()
    {
        isNull = true;
    }

    public PixelTexture ( int width, int height )
    {
        this.width = width;
        this.height = height;

        texture = new Pixel[width * height];

        //fill our texture with nothing but emptiness
        for ( int y = 0; y < height; y ++ )
            for ( int x = 0; x < width; x ++ )
                SetPixel(x, y, new Pixel(0, 0));

        isNull = false;
    }

    public void SetPixel ( int x, int y, Pixel pixel )
    {
        // Row-major index: with width 4, pixel (1, 2) sits at 2*4+1 = 9.
        texture[ y * width + x ] = pixel;
    }

    public Pixel GetPixel ( int x, int y )
    {
        return texture[ y * width + x ];
    }

    public void SetToNull ()
    {
        isNull = true;
    }

    public int width;
    public int height;

    public Pixel[] texture;

    public bool isNull;

    [System.Serializable]
    public struct Pixel
    {
        public Pixel ( float val, float a )
        {
            this.val = val;
            this.a = a;
        }

        public float val;
        public float a;
    }
}
