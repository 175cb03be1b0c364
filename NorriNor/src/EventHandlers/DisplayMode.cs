/*
 * Chooses between a single-person view and a one-to-many view.
 */
using CallService.Model;

namespace NorriNor.EventHandlers;

public enum DisplayMode
{
    SingleToSingle,    // 单人页面视图
    MultiToSingle      // 一对多页面视图
}
