/*
 * One created scene in a create-scene reply: its Idsf, type strings, name and elements. The
 * constructor starts Elements as an empty list.
 */
using System.Collections.Generic;
using Comm.IPConnector.Response;

namespace Comm.IPConnector.ResponseResult {
    public class CreateSceneResult : Result {

        public int Idsf { get; set; }
        public string Sftype { get; set; }
        public string Sstype { get; set; }
        public string Name { get; set; }
        public List<Element> Elements { get; set; }

        public CreateSceneResult () {
            Elements = new List<Element> ();
        }
    }
}
