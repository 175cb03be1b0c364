/*
 * Zoom choices: fit to the canvas, or fixed scales from 50% to 250%.
 */
namespace NorriNor.Controls;

public enum ZoomMode
{
    FitToCanvas,   // 适应屏幕
    Percent50,     // 50%
    Percent100,    // 100%
    Percent150,    // 150%
    Percent200,    // 200%
    Percent250     // 250%
}
