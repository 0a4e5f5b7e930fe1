/*
 * Returns a new GenericExporter or PokerStarsExporter for the matching kind, and null for any
 * other ExporterKind value.
 */
using NLog;

public abstract class ExporterFactory
{
    public static HandHistoryConverter Create(ExporterKind kind)
    {
        switch (kind)
        {
            case ExporterKind.Generic:
                {
                    return new GenericExporter();
                }

            case ExporterKind.PokerStars:
                {
                    return new PokerStarsExporter();
                }
        }
        return null;
    }
}
