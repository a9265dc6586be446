using System;
using UnityEngine;

/// <summary>
/// Plays frame sequences on this object's Sprite at fps: sequence i is the next sequenceLengths[i]
/// frames (the last or an unnamed one takes the rest). It starts again each time the object is
/// enabled, reports each frame shown (index in the sequence) and the sequence's end.
/// </summary>
[RequireComponent(typeof(Sprite))]
public class SpriteAnimation : BaseMonoBehaviour
{
    public TextureRegion[] frames = new TextureRegion[0];
    public string[] sequenceNames = new string[0];
    public int[] sequenceLengths = new int[0];
    public float fps = 12;
    public bool loop;
    public string currentSequenceName = "";

    public Action<string> delegateSequenceEnd;
    public Action<int> delegateSequenceMiddle;

    private bool _playing;
    private int _start;
    private int _length;
    private int _frame;
    private float _time;

    void OnEnable()
    {
        Play();
    }

    public void Play()
    {
        Play(currentSequenceName);
    }

    public void Play(string sequence)
    {
        currentSequenceName = sequence;
        int index = Array.IndexOf(sequenceNames, sequence);
        _start = 0;
        for (int i = 0; i < index; i++)
        {
            _start += sequenceLengths[i];
        }
        _length = index >= 0 && index < sequenceLengths.Length ? sequenceLengths[index] : frames.Length - _start;
        _frame = -1;
        _time = 0;
        _playing = true;
    }

    void Update()
    {
        if (!_playing)
        {
            return;
        }
        _time += Time.deltaTime;
        while (_frame < (int)(_time * fps))
        {
            _frame++;
            if (_frame >= _length)
            {
                _playing = loop;
                _frame = -1;
                _time = 0;
                if (delegateSequenceEnd != null)
                {
                    delegateSequenceEnd(currentSequenceName);
                }
                return;
            }
            sprite.SetImageRegion(frames[_start + _frame]);
            if (delegateSequenceMiddle != null)
            {
                delegateSequenceMiddle(_frame);
            }
        }
    }
}
