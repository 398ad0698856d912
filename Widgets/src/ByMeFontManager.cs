/*
 * Picks SkiaSharp typefaces that can draw a given string, through a single lazily created
 * instance. The constructor loads two system families by name, plain and bold condensed
 * sans-serif. It also loads two bundled Noto font files, regular and CJK, as streams from the
 * platform's ILoadStreamFromLocalFile service. Match tries the requested base typeface first, then
 * the CJK font, and otherwise falls back to the regular Noto font. Cleanup calls TryDispose on all
 * four typefaces, and the match methods keep returning those same objects afterwards.
 */
using System.IO;
using System.Linq;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Interfaces;
using Swordfish.NET.Collections;
using Swordfish.NET.General;
using SkiaSharp;
using Xamarin.Forms;

namespace Widgets
{
    public class ByMeFontManager : LazySingleton<ByMeFontManager>
    {
        private readonly SKTypeface _sansSerifTypeface;
        private readonly SKTypeface _notoTypeFace;
        private readonly SKTypeface _notoCJKTypeFace;
        private readonly SKTypeface _sansSerifCondensedTypeface;

        public SKTypeface MatchSansSerif(string str)
        {
            return Match(_sansSerifTypeface, str);
        }

        public SKTypeface MatchSansSerifCondensed(string str)
        {
            return Match(_sansSerifCondensedTypeface, str);
        }

        /// <summary>
        /// Null or empty input returns the base typeface. Otherwise each character is checked with
        /// ContainsGlyph. For example, a string with one character missing from the base typeface
        /// but present in the CJK font returns the CJK font. If the CJK font also lacks a
        /// character, the regular Noto font is returned without any further glyph check.
        /// </summary>
        private SKTypeface Match(SKTypeface typeface, string str)
        {
            if (string.IsNullOrEmpty(str))
                return typeface;


            if (str.All(c => typeface.ContainsGlyph(c)))
                return typeface;
            
            if (str.All(c => _notoCJKTypeFace.ContainsGlyph(c)))
                return _notoCJKTypeFace;
            
            return _notoTypeFace;
        }

        /// <summary>
        /// Tests only the plain sans-serif typeface, not the condensed one.
        /// </summary>
        public bool CanBeRenderedWithRoboto(char c)
        {
            return _sansSerifTypeface.ContainsGlyph(c);
        }

        public ByMeFontManager() 
        {
            _sansSerifTypeface = SKTypeface.FromFamilyName("sans-serif");
            _sansSerifCondensedTypeface = SKTypeface.FromFamilyName("sans-serif-condensed", SKFontStyleWeight.Bold, SKFontStyleWidth.Condensed, SKFontStyleSlant.Upright);
            
            // DependencyService must have an ILoadStreamFromLocalFile registered before the first
            // instance is created, because the two loads below call it directly.
            var loadStreamFromLocalFileProvider = DependencyService.Get<ILoadStreamFromLocalFile>();

            // On iOS the font files are looked up under a Fonts folder; on other platforms they
            // are looked up by bare file name.
            var notoSansFontFile = DeviceInfoMobile.IsIOS ? Path.Combine("Fonts", "KlokanTechNotoSans-Regular.ttf") : "KlokanTechNotoSans-Regular.ttf";
            var notoSansCJKFontFile = DeviceInfoMobile.IsIOS? Path.Combine("Fonts", "KlokanTechNotoSansCJK-Regular.otf") : "KlokanTechNotoSansCJK-Regular.otf";

            _notoTypeFace = SKTypeface.FromStream(loadStreamFromLocalFileProvider.LoadStream(notoSansFontFile));
            _notoCJKTypeFace = SKTypeface.FromStream(loadStreamFromLocalFileProvider.LoadStream(notoSansCJKFontFile));
        }

        public void Cleanup()
        {
            _sansSerifTypeface.TryDispose();
            _sansSerifCondensedTypeface.TryDispose();
            _notoTypeFace.TryDispose();
            _notoCJKTypeFace.TryDispose();
        }
    }
}
