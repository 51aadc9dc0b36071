/*
 * Writes text under a file name and returns a string.
 */
using System;

namespace PrineRo.Interface
{
    public interface ISaveFile
    {
        String SaveFile(String filename, String text);
    }
}
