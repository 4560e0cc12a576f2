-- SoundManager: the game's sounds play through one AudioSource of their own.
SoundSource = CS.CommonTool.AddAudioSource()
