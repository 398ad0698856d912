/*
 * Loads SVG files embedded as manifest resources in the assembly holding IconWidgetView, parses
 * each into an SKSvg and caches it by lowercased name in one shared instance reached through
 * Instance.
 */
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using System.Collections.Generic;
using System.Reflection;
using Widgets.IconWidget;
using Xamarin.Forms;

namespace Widgets.SVGs
{
    public class SvgLoader
    {
        private static SvgLoader _instance;

        public static SvgLoader Instance
        {
            get
            {
                // The second null test inside the lock stops two threads that both passed the
                // first test from each creating an instance.
                if (_instance == null)
                {
                    lock (Padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new SvgLoader();
                        }
                    }
                }

                return _instance;
            }
        }

        private readonly Assembly _assembly = typeof(IconWidgetView).Assembly;
        private readonly IDictionary<string, SKSvg> _svgs = new Dictionary<string, SKSvg>();
        private static readonly object Padlock = new object();

        public SKSvg Load(string name, bool force = false)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            // Cache keys are lowercased but the resource lookup uses the name as given, so "Star"
            // and "star" share one entry; force re-parses even a cached name.
            if (force || !_svgs.ContainsKey(name.ToLower()))
            {
                var svg = new SKSvg();

                using (var stream = _assembly
                    .GetManifestResourceStream($"Widgets.SVGs.{name}.svg"))
                {
                    if (stream == null)
                    {
                        // A missing resource returns null without touching the cache, so an entry
                        // kept from an earlier load stays in place.
                        return null;
                    }

                    svg.Load(stream);
                    _svgs[name.ToLower()] = svg;
                }
            }

            return _svgs[name.ToLower()];
        }
    }
}
