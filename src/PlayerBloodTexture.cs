using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Paints blood onto a texture shared by every instance: the pixel buffers are static, so only the
/// first Initialize that finds no texture sizes them from its bloodTexture.
/// </summary>
public class PlayerBloodTexture : MonoBehaviour
{
    // these coordinates are in an old texture coordinate space, they should be scaled up to the size appropriate for the current coordinate space
    protected class BloodSection
    {
        public int x;                   //top left x
        public int y;                   //top left y
        public int w;                   //width
        public int h;                   //height

        public string name;

        public bool active;

        public BloodSection( int x, int y, int w, int h, string name )
        {
            this.x = x;
            this.y = y;
            this.w = w;
            this.h = h;
            this.name = name;
        }
    }
    /// <summary>
    /// Maps a section name to the sections not yet bled this run; BleedMember removes entries and
    /// Reset refills them from the sections array.
    /// </summary>
    private Dictionary<string, List<BloodSection>> coordinateMap;

    public Texture2D bloodTexture;
    public Material playerMaterial;

    private static Texture2D blittedBlood;  // attached to avatar's material the texture that blood is blitted onto
    private static Color32[] dstPixels;     // destination pixels
    private static Color32[] sourcePixels;  // source pixels, aka you're probably going to be blitting this into the destination

    private bool dirty; // did we blit regions that we need to flush?
    private bool canBleed; // we need to update if the player can bleed after we have already initialized

    // these coordinates are taken from the bloodmask texture
    private BloodSection[] sections = new BloodSection[] {
        //-------------- head bottom --------------
        new BloodSection( 695, 46, 268, 232, "Head" ),
        new BloodSection( 368, 7, 240, 185, "Head" ),
        new BloodSection( 373, 415, 295, 131, "Head" ),
        new BloodSection( 472, 343, 84, 75, "Head" ),
        new BloodSection( 331, 203, 167, 143, "Head" ),
        new BloodSection( 512, 208, 171, 144, "Head" ),
        new BloodSection( 677, 283, 280, 260, "Head" ),
        new BloodSection( 72, 300, 265, 236, "Head" ),
        new BloodSection( 70, 53, 265, 236, "Head" ),

        //-------------- back of head --------------
        new BloodSection( 000, 063, 068, 384, "Head_Back"),
        new BloodSection( 965, 103, 59, 338, "Head_Back"),

        //-------------- head + spine blend --------------
        new BloodSection( 000, 530, 1024, 175, "Spine_Head" ),
        
        //-------------- legs --------------
        new BloodSection( 000, 1024, 610, 120, "Hips_Spine" ),
        
        new BloodSection( 000, 1135, 305, 250, "Hips_RightUpLeg" ),
        new BloodSection( 305, 1135, 305, 250, "Hips_LeftUpLeg" ),
        
        
        new BloodSection( 305, 1385, 305, 175, "LeftUpLeg" ),
        new BloodSection( 000, 1385, 305, 175, "RightUpLeg" ),

        
        new BloodSection( 305, 1550, 305, 135, "LeftUpLeg_LeftLeg" ),
        new BloodSection( 000, 1550, 305, 135, "RightUpLeg_RightLeg" ),
                
        new BloodSection( 305, 1685, 305, 165, "LeftLeg" ),
        new BloodSection( 000, 1685, 305, 165, "RightLeg" ),
        
        new BloodSection( 305, 1840, 305, 150, "LeftLeg" ),
        new BloodSection( 000, 1840, 305, 150, "RightLeg" ),
        
        new BloodSection( 615, 1030, 410, 330, "LeftLeg"),
        new BloodSection( 680, 1360, 350, 175, "LeftLeg"),
        new BloodSection( 610, 1540, 410, 330, "RightLeg" ),
        new BloodSection( 675, 1875, 350, 175, "RightLeg" ),
	
        new BloodSection( 1024, 310, 1024, 35, "Hips_Spine"),
		//-------------- back torso --------------
        new BloodSection( 1680, 0, 370, 315, "Spine" ),
		new BloodSection( 1180, 0, 305, 310, "Spine" ),
		new BloodSection( 1490, 150, 180, 145, "Spine" ),
        new BloodSection( 1024, 160, 150, 150, "Spine" ),

        new BloodSection( 1024, 0, 150, 160, "Spine_LeftArm" ),
		new BloodSection( 1500, 0, 175, 145, "Spine_RightArm" ),

		new BloodSection( 1390, 350, 290, 185, "Spine_Head" ),

		//-------------- right hand --------------
        new BloodSection( 1687, 350, 361, 40, "Spine_RightArm" ),
        new BloodSection( 1687, 390, 361, 96, "RightArm" ),
        new BloodSection( 1687, 480, 361, 55, "RightArm_RightForeArm" ),
        //-------------- left hand --------------
        new BloodSection( 1024, 350, 362, 41, "Spine_LeftArm" ),
        new BloodSection( 1024, 385, 361, 110, "LeftArm" ),
        new BloodSection( 1024, 488, 361, 50, "LeftArm_LeftForeArm" ),
        //-------------- left lower arm --------------
        new BloodSection( 1580, 538, 391, 135, "LeftArm_LeftForeArm" ),
        new BloodSection( 1580, 663, 364, 360, "LeftForeArm" ),
        //-------------- right lower arm --------------
        new BloodSection( 1100, 538, 391, 135, "RightArm_RightForeArm" ),        
        new BloodSection( 1100, 663, 364, 360, "RightForeArm" )
        
		
	};

    /// <summary>
    /// Runs once more when the avatar's canBleed changes; an early return skips rebuilding when the
    /// material is set and the bleed state already matches.
    /// </summary>
    public void Initialize( PlayerAvatar player )
    {
        if ( ConfigParams.Instance.UseGore() && player.canBleed == true )
        {
            // Leaving here also skips rebuilding the coordinate map when nothing has changed.
            if ( playerMaterial != null && canBleed == CharHelper.GetAvatar().canBleed )
                return;
            canBleed = true;
            if ( !bloodTexture )
                Debug.LogError( "Blood texture not found" );

            playerMaterial = player.playerMaterial;

            if ( !blittedBlood )
            {
                blittedBlood = new Texture2D( bloodTexture.width, bloodTexture.height );
                sourcePixels = bloodTexture.GetPixels32();
                dstPixels = new Color32[ blittedBlood.width * blittedBlood.height ];
            }
            else
            {
                // A texture already exists from an earlier instance, so only its pixels are
                // cleared to transparent black and the buffer sizes are reused.
                for ( int i = 0; i < dstPixels.Length; i++ )
                {
                    dstPixels[ i ] = new Color32();
                }
            }

            // This rescales the shared section objects in place only on its first run for this
            // sections array.
            InitializeCoordinateMap();

            Flush();

            if ( playerMaterial.HasProperty( "_BloodTex" ) )
            {
                playerMaterial.SetTexture( "_BloodTex", blittedBlood );
            }
        }
        else
        {
            playerMaterial = player.playerMaterial;
            canBleed = false;
            // With bleeding off the material still gets a 1x1 texture, so the shader never samples
            // a stale blood texture left by an earlier avatar.
            Texture2D tex = new Texture2D( 1, 1 );
            tex.SetPixel(0, 0, new Color32(0, 255, 0, 0));
            tex.Apply();
            if ( playerMaterial.HasProperty( "_BloodTex" ) )
            {
                playerMaterial.SetTexture( "_BloodTex", tex );
            }
        }
    }

    public void OnDestroy()
    {
    }

    // for clean slate for a new run
    public void Reset()
    {
        // The avatar can change between runs; re-initializing first makes the checks below use the
        // current bleed state.
        if ( canBleed != CharHelper.GetAvatar().canBleed )
        {
            Initialize( CharHelper.GetAvatar() );
        }
        if ( coordinateMap != null && canBleed == true )
        {
            foreach ( List<BloodSection> list in coordinateMap.Values )
            {
                list.Clear();
            }

            // Refills each list from the already scaled sections so every area can bleed again in
            // the new run.
            for ( int i = 0; i < sections.Length; i++ )
            {
                coordinateMap[ sections[ i ].name ].Add( sections[ i ] );
            }

            for ( int i = 0; i < dstPixels.Length; i++ )
            {
                dstPixels[ i ] = new Color32();     // you heard me - all black!
            }
            Flush();
        }
    }
    
    /// <summary>
    /// Converts section rectangles from the 2048-unit mask space into this bloodTexture's pixels,
    /// e.g. on a 1024-wide texture x 1024 becomes 512 and w 305 becomes 152 under integer division.
    /// </summary>
    protected void InitializeCoordinateMap()
    {
        bool scale = coordinateMap == null;
        coordinateMap = new Dictionary<string, List<BloodSection>>();

        int srcWidth = bloodTexture.width;
        int srcHeight = bloodTexture.height;

        // the bloodmask is 2048x2048
        int coordSpace = 2048;
        
        for ( int i = 0; i < sections.Length; i++ )
        {
            BloodSection section = sections[ i ];

            // Several sections share a name, so each name's list is made once and the later
            // sections are appended to it.
            if ( !coordinateMap.ContainsKey( section.name ) )
            {
                coordinateMap[ section.name ] = new List<BloodSection>();
            }

            // transform into resolution appropriate coordinates
            if ( scale )
            {
                section.x = section.x * srcWidth / coordSpace;
                section.y = section.y * srcHeight / coordSpace;
                section.w = section.w * srcWidth / coordSpace;
                section.h = section.h * srcHeight / coordSpace;
            }

            coordinateMap[ section.name ].Add( section );
        }
    }        


    /// <summary>
    /// Section y is measured from the top while texture rows count from the bottom, so the row is
    /// flipped: on a 2048-high texture, y 46 with h 232 starts at row 1770.
    /// </summary>
    protected void ActivateSection( BloodSection s )
    {
        ActivateRect( s.x, bloodTexture.height - s.y - s.h, s.w, s.h );
    }

    /// <summary>
    /// Copies one rectangle of source pixels into the destination buffer; by default the upload
    /// waits for the next Update so several hits in a frame share one Apply.
    /// </summary>
    protected void ActivateRect( int srcX, int srcY, int srcWidth, int srcHeight, bool flush = false )
    {
        if ( !blittedBlood )   // i don't know how this can happen, but it does...
            return;
                
        int dstWidth = blittedBlood.width;
        int dstHeight = blittedBlood.height;

        // Clamping the origin first lets the width and height be cut to what remains, so a
        // rectangle past the edge shrinks to zero instead of copying outside the buffer.
        srcX = Mathf.Clamp( srcX, 0, dstWidth );
        srcY = Mathf.Clamp( srcY, 0, dstHeight );
        
        // we will be destructive to the bounds of the destination texture (to a minimum of 0x0)

        srcWidth = Mathf.Clamp( srcWidth, 0, dstWidth - srcX );
        srcHeight = Mathf.Clamp( srcHeight, 0, dstHeight - srcY );

        for ( int i = srcY; i < srcY + srcHeight; i++ )
        {
            // Source and destination use the same row stride, which relies on both buffers having
            // the blood texture's size.
            System.Array.Copy( sourcePixels, i * dstWidth + srcX, dstPixels, i * dstWidth + srcX, srcWidth );
        }

        if ( flush )
            Flush();
        else
            dirty = true;
    }

    protected void Flush()
    {
        if ( !blittedBlood )
            return;
        // Apply sends the whole texture to the GPU, which costs a lot, so callers batch their
        // changes through the dirty flag.
        blittedBlood.SetPixels32( dstPixels );
        blittedBlood.Apply();
        dirty = false;
    }

    protected void TestAllSections()
    {
        for ( int i = 0; i < sections.Length; i++ )
        {
            ActivateSection( sections[ i ] );
        }
        Flush();
    }

    public void Update()
    {
        if ( dirty && canBleed )
            Flush();
    }

    // choose at random between sections with this name
    // blend names (containing "_") will blit all of their remaining sections
    public void BleedMember( string name )
    {
        if ( canBleed == true )
        {
            if( !coordinateMap.ContainsKey( name ) )
                return;

            List<BloodSection> list = coordinateMap[ name ];

            if ( list.Count == 0 )
                return;

            // A name holding an underscore covers a seam between two parts, so all of its sections
            // bleed at once and the list empties.
            if ( name.Contains( "_" ) ) // it is a blend, activate all possibilities
            {
                for ( int i = 0; i < list.Count; i++ )
                {
                    ActivateSection( list[ i ] );
                }
                list.Clear();
            }
            else
            {
                // Picks one unbled section of the part; removing it stops the same spot being
                // chosen again until Reset.
                int randNum = Random.Range( 0, list.Count );
                BloodSection s = list[ randNum ];
                ActivateSection( s );
                list.Remove( s );
            }
        }
    }

}
