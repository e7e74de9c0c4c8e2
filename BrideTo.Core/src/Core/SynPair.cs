/*
 * Pairs an opening bracket character with its node; Expected gives the matching closer and throws
 * SystemError for any other character.
 */
using System;

namespace BrideTo.Core
{
    internal class SynPair
    {
        internal SynPair (SynNode node, char c)
        {
            Node = node;
            Char = c;
        }
        internal SynNode Node { get; }
        internal char Char { get; }
        internal char Expected => Char switch
        {
            '(' => ')',
            '[' => ']',
            '{' => '}',
            _ => throw new Data.SystemError($"SynPair unknown Char='{Char}'")
        };
    }
}
