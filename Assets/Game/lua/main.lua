-- The game's Lua entry module, loaded by GameMain through require 'main'. GameMain binds these
-- globals to its frame hooks and calls Stop when the VM stops.
local steps = 0

function Update(dt)
    steps = steps + 1
end

function RenderUpdate(dt)
end

function LateUpdate(dt)
end

function Stop()
    print('main.lua stopped after ' .. steps .. ' steps')
end
