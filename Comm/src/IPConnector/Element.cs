/*
 * An element with a type string, a value and a nullable enable flag, all unset until assigned.
 */
namespace Comm.IPConnector
{
    public class Element
    {
        public string Sfetype { get; set; }
        public string Value { get; set; }
        public bool? Enable { get; set; }

        public Element()
        {
            
        }

    }
}
