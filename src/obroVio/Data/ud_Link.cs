/*
 * Holds one stored link: its Guid id, a display name and a target. The constructor sets them and
 * nothing can change them afterwards.
 */
using System;

namespace obroVio.Data
{
    /// <summary>
    /// One link of a Links module.
    /// </summary>
    public class ud_Link
    {
        public ud_Link(Guid guid, string name, string link)
        {
            Guid = guid;
            Name = name;
            Link = link;
        }

        public Guid Guid { get; private set; }
        public string Name { get; private set; }
        public string Link { get; private set; }
    }
}
