/*
 * Share service contract: Initialize and Uninitialize are called as a pair, and messages arrive as
 * an EventType plus an untyped payload.
 */
using CallService;
using CallService.Model;
using MToolkit.Log;
using System;
using System.IO.MemoryMappedFiles;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using NorriNor.Extensions;
using NorriNor.Models;

namespace NorriNor.Helpers;

public interface IVShareService
{
    event Action<EventType,object> OnVShareMessage;
    void Initialize();
    void Uninitialize();
}
